/*
 * Shows a caught exception in an error dialog, as either its message alone or its full text,
 * chosen by a flag fixed at construction.
 */
using SOLTALIX.Presentation.Dialogs;
using SOLTALIX.Travian.Framework.Controls.Resources;

namespace SOLTALIX.Travian.Framework.Controls.ViewModels
{
    public sealed class ErrorDialogViewModel : DialogViewModel
    {
        private readonly System.Exception handledError;
        private readonly bool showFullErrorInfo;

        public ErrorDialogViewModel(System.Exception handledError, bool showFullErrorInfo)
        {
            this.handledError = handledError;
            this.showFullErrorInfo = showFullErrorInfo;
        }

        public override string DialogName
        {
            get { return CommonFrameworkResources.ErrorDialogName; }
        }

        /// <summary>
        /// With the flag off only Message is returned; with it on, ToString() gives the type name,
        /// message, inner exceptions and stack trace.
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                if (!this.showFullErrorInfo)
                {
                    return this.handledError.Message;
                }
                
                return this.handledError.ToString();
            }
        }

        /// <summary>
        /// Every property passes validation, whatever its name or value.
        /// </summary>
        protected override bool ValidateProperty<TValue>(string propertyName, TValue propertyValue)
        {
            return true;
        }
    }
}
