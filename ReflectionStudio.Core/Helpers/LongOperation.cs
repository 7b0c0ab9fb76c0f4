using System;
using System.Windows;
using System.Windows.Input;
using ReflectionStudio.Core.Events;

namespace ReflectionStudio.Core.Helpers
{
    /// <summary>
    /// Shows a wait cursor on the owner and the message as a Work status until disposed.
    /// </summary>
    public class LongOperation : IDisposable
    {
        private readonly FrameworkElement owner;
        private readonly Cursor cursor;

        public LongOperation(FrameworkElement owner, string message)
        {
            this.owner = owner;
            cursor = owner.Cursor;
            owner.Cursor = Cursors.Wait;
            EventDispatcher.Instance.RaiseStatus(message, StatusEventType.Work);
        }

        public void Dispose()
        {
            owner.Cursor = cursor;
        }
    }
}
