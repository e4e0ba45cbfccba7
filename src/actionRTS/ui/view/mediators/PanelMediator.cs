using com.elroria.actionRTS.ui.controller.signals;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.view.views;
using com.elroria.actionRTS.ui.vos;
using strange.extensions.mediation.impl;

namespace com.elroria.actionRTS.ui.view.mediators
{
    /// <summary>
    /// Mediator of a panel with properties of type TProperties. On register it runs OnPanelRegister,
    /// then hands the panel's properties to OnPropertiesUpdate; UpdatePanelConfirmSignal for this
    /// panel hands over the new properties. Close() closes this panel.
    /// </summary>
    public abstract class PanelMediator<TView, TProperties> : Mediator
        where TView : PanelScreenView
        where TProperties : IScreenPropertiesVO
    {
        [Inject]
        public TView View { get; set; }

        [Inject]
        public OpenDialogSignal OpenDialogSignal { get; set; }

        [Inject]
        public OpenPanelSignal OpenPanelSignal { get; set; }

        [Inject]
        public ClosePanelSignal ClosePanelSignal { get; set; }

        [Inject]
        public UpdatePanelConfirmSignal UpdatePanelConfirmSignal { get; set; }

        // The mediator's own references: subclasses may hide the public ones above with their own
        // [Inject] members, which leaves those of this class unset.
        [Inject]
        private ClosePanelSignal ScreenCloseSignal { get; set; }

        [Inject]
        private UpdatePanelConfirmSignal ScreenUpdateSignal { get; set; }

        /// <summary>The properties last handed to OnPropertiesUpdate.</summary>
        protected TProperties PreviousScreenProperties { get; private set; }

        /// <summary>The VO the panel was opened with.</summary>
        protected OpenPanelVO PanelVO
        {
            get { return View.ScreenVO as OpenPanelVO; }
        }

        public override void OnRegister()
        {
            base.OnRegister();

            View.PropertiesChanged += ApplyProperties;
            ScreenUpdateSignal.AddListener(OnUpdatePanel);

            OnPanelRegister();
            OnAssetsLoaded();
            if (!View.IsWaking)
            {
                ApplyProperties();
            }
        }

        public override void OnRemove()
        {
            View.PropertiesChanged -= ApplyProperties;
            ScreenUpdateSignal.RemoveListener(OnUpdatePanel);

            OnPanelRemove();
            base.OnRemove();
        }

        protected virtual void OnPanelRegister()
        {
        }

        protected virtual void OnPanelRemove()
        {
        }

        /// <summary>Called when the view is ready, before the first properties arrive.</summary>
        protected virtual void OnAssetsLoaded()
        {
        }

        protected virtual void OnPropertiesUpdate(TProperties newScreenProperties)
        {
        }

        protected virtual void Close()
        {
            if (View.Identifier != null)
            {
                ScreenCloseSignal.Dispatch(View.Identifier);
            }
        }

        private void OnUpdatePanel(OpenPanelVO openPanelVO)
        {
            if (openPanelVO == null || openPanelVO.Id != View.Identifier)
            {
                return;
            }
            if (View.ScreenVO is OpenPanelVO own && own != openPanelVO)
            {
                own.ReplaceContents(openPanelVO);
            }
            ApplyProperties();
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
    /// Mediator of a panel without properties of its own.
    /// </summary>
    public abstract class PanelMediator<TView> : PanelMediator<TView, IScreenPropertiesVO>
        where TView : PanelScreenView
    {
    }
}
