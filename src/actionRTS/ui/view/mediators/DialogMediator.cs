using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.view.views;
using com.elroria.actionRTS.ui.vos;
using strange.extensions.mediation.impl;

namespace com.elroria.actionRTS.ui.view.mediators
{
    /// <summary>
    /// Mediator of a dialog with properties of type TProperties. On register it runs
    /// OnDialogRegister, then hands the properties the dialog was opened with to OnPropertiesUpdate;
    /// the same happens again whenever the dialog's properties are replaced (UpdateDialogSignal or a
    /// re-open of the same dialog). Close() closes this dialog.
    /// </summary>
    public abstract class DialogMediator<TView, TProperties> : Mediator
        where TView : DialogScreenView
        where TProperties : IScreenPropertiesVO
    {
        [Inject]
        public TView View { get; set; }

        [Inject]
        public OpenDialogSignal OpenDialogSignal { get; set; }

        [Inject]
        public CloseDialogSignal CloseDialogSignal { get; set; }

        [Inject]
        public OpenPanelSignal OpenPanelSignal { get; set; }

        [Inject]
        public ClosePanelSignal ClosePanelSignal { get; set; }

        [Inject]
        public UpdateDialogSignal UpdateDialogSignal { get; set; }

        // The mediator's own references: subclasses may hide the public ones above with their own
        // [Inject] members, which leaves those of this class unset.
        [Inject]
        private CloseDialogSignal ScreenCloseSignal { get; set; }

        [Inject]
        private UpdateDialogSignal ScreenUpdateSignal { get; set; }

        /// <summary>The properties last handed to OnPropertiesUpdate.</summary>
        protected TProperties PreviousScreenProperties { get; private set; }

        /// <summary>The VO the dialog was opened with.</summary>
        protected OpenDialogVO DialogVO
        {
            get { return View.ScreenVO as OpenDialogVO; }
        }

        public override void OnRegister()
        {
            base.OnRegister();

            View.CloseButtonClicked += Close;
            View.Restored += OnDialogRestored;
            View.PropertiesChanged += ApplyProperties;
            ScreenUpdateSignal.AddListener(OnUpdateDialog);

            OnDialogRegister();
            OnAssetsLoaded();
            if (!View.IsWaking)
            {
                ApplyProperties();
            }
        }

        public override void OnRemove()
        {
            View.CloseButtonClicked -= Close;
            View.Restored -= OnDialogRestored;
            View.PropertiesChanged -= ApplyProperties;
            ScreenUpdateSignal.RemoveListener(OnUpdateDialog);

            OnDialogRemove();
            base.OnRemove();
        }

        protected virtual void OnDialogRegister()
        {
        }

        protected virtual void OnDialogRemove()
        {
        }

        /// <summary>Called when the view is ready, before the first properties arrive.</summary>
        protected virtual void OnAssetsLoaded()
        {
        }

        protected virtual void OnPropertiesUpdate(TProperties newScreenProperties)
        {
        }

        /// <summary>Called when this dialog is in front again after the dialog above it closed.</summary>
        protected virtual void OnDialogRestored()
        {
        }

        protected virtual void Close()
        {
            if (View.Identifier != null)
            {
                ScreenCloseSignal.Dispatch(View.Identifier);
            }
        }

        private void OnUpdateDialog(ScreenIdentifier screenIdentifier)
        {
            if (screenIdentifier == View.Identifier)
            {
                ApplyProperties();
            }
        }

        private void ApplyProperties()
        {
            AScreenVO vo = View.ScreenVO;
            if (vo != null && vo.Properties is TProperties)
            {
                PreviousScreenProperties = (TProperties)vo.Properties;
                OnPropertiesUpdate(PreviousScreenProperties);
            }
        }
    }

    /// <summary>
    /// Mediator of a dialog without properties of its own.
    /// </summary>
    public abstract class DialogMediator<TView> : DialogMediator<TView, IScreenPropertiesVO>
        where TView : DialogScreenView
    {
    }
}
