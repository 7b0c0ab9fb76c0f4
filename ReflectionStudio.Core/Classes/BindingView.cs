using System.ComponentModel;

namespace ReflectionStudio.Classes
{
    /// <summary>
    /// The row selected in a document, for the views bound to it.
    /// </summary>
    public class BindingView : INotifyPropertyChanged
    {
        public static readonly BindingView Instance = new BindingView();

        private object propertyContext;

        public event PropertyChangedEventHandler PropertyChanged;

        public object PropertyContext
        {
            get { return propertyContext; }
            set
            {
                propertyContext = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(PropertyContext)));
            }
        }
    }
}
