using System.Collections.Generic;
using System.Windows.Controls;

namespace ReflectionStudio.Components.UserControls
{
    /// <summary>
    /// Base of every report document: its title, its date chooser and the parameters it is set up with.
    /// </summary>
    public class DocumentBase : UserControl
    {
        public string Title { get; set; }

        public DatePicker dateChooser;

        public virtual void SetUp(Dictionary<string, object> dicParamater)
        {
        }
    }
}
