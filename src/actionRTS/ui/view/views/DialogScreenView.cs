using System;

namespace com.elroria.actionRTS.ui.view.views
{
    /// <summary>
    /// View of a dialog. CloseButtonClicked (called by OnCloseButtonClicked) asks the dialog's
    /// mediator to close the dialog; Restored is raised when the dialog becomes the front dialog
    /// again after the one on top of it closed.
    /// </summary>
    public class DialogScreenView : ScreenView
    {
        /// <summary>Close request; the dialog's mediator adds its close handler here.</summary>
        public Action CloseButtonClicked = delegate { };

        public event Action Restored;

        protected virtual void OnCloseButtonClicked()
        {
            if (CloseButtonClicked != null)
            {
                CloseButtonClicked();
            }
        }

        public void NotifyRestored()
        {
            Action handler = Restored;
            if (handler != null)
            {
                handler();
            }
        }
    }
}
