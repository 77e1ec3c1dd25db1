namespace SOLTALIX.Presentation.Dialogs
{
    /// <summary>
    /// Base of the dialogs' view models: the name the dialog shows and the check of what is
    /// entered in it.
    /// </summary>
    public abstract class DialogViewModel : NotifyPropertyChangedBase
    {
        public abstract string DialogName { get; }

        protected abstract bool ValidateProperty<TValue>(string propertyName, TValue propertyValue);
    }
}
