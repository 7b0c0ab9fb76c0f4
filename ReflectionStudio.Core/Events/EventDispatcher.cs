using System;

namespace ReflectionStudio.Core.Events
{
    public enum StatusEventType { Work, Warning }

    /// <summary>
    /// Hands the documents' status messages on to whoever shows them.
    /// </summary>
    public class EventDispatcher
    {
        public static readonly EventDispatcher Instance = new EventDispatcher();

        public event Action<string, StatusEventType> StatusChanged;

        public void RaiseStatus(string message, StatusEventType type)
        {
            StatusChanged?.Invoke(message, type);
        }
    }
}
