/*
 * Base class that raises PropertyChanged, either for a property name the caller gives or for the
 * property whose setter is calling.
 */
using System.ComponentModel;
using System.Reflection;

namespace SOLTALIX
{
    public abstract class NotifyPropertyChangedBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void PublishPropertyChanged (string propertyName)
        {
            var propertyChanged = PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged (this, new PropertyChangedEventArgs (propertyName));
            }
        }

        /// <summary>
        /// Reads the calling method's name from one stack frame up and drops its first four
        /// characters, so a caller named set_Value publishes "Value". This works only when called
        /// directly from a property accessor.
        /// </summary>
        protected void PublishPropertyChanged ()
        {
            var stackFrame = new System.Diagnostics.StackFrame (1);
            MethodBase prop = stackFrame.GetMethod ();
            string methodName = prop.Name;
            string propName = methodName.Remove (0, 4);
            PublishPropertyChanged (propName);
        }
    }
}
