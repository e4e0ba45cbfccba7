/*
 * Two-button dialog view that forwards OK and close clicks to the callbacks the mediator sets
 * through Init. A click before Init is ignored.
 */
using System;
using com.elroria.actionRTS.ui.view.views;
using UnityEngine.UI;

namespace com.elroria.actionRTS.contexts.main.rateme.view.views
{
    public class RateMeFeedbackDialogView : DialogScreenView
    {
        public Button ButtonClose;
        public Button ButtonOk;

        protected override void Awake()
        {
            base.Awake();

            ButtonOk.onClick.AddListener(OnButtonOk);
            ButtonClose.onClick.AddListener(OnButtonClose);
        }

        public void Init(Action callbackOk, Action callbackClose)
        {
            this.callbackButtonOk = callbackOk;
            this.callbackButtonClose = callbackClose;
        }

        private void OnButtonOk()
        {
            if (this.callbackButtonOk != null)
                this.callbackButtonOk();
        }

        private void OnButtonClose()
        {
            if (this.callbackButtonClose != null)
                this.callbackButtonClose();
        }

        private event Action callbackButtonOk;

        private event Action callbackButtonClose;
    }
}
