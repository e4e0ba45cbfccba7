/*
 * Shows a timed text alert. Each properties update fills the view and restarts a countdown from
 * the view's TextVisiblityInSec. Update subtracts Time.deltaTime from that countdown and fades the
 * panel out when it runs out.
 */
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.ui.view.mediators;
using com.elroria.actionRTS.commons.ui.view.views;
using UnityEngine;

namespace Assets.Source.com.elroria.actionRTS.commons.ui.view.mediators
{
   public class TextAlertPanelMediator :  PanelMediator<TextAlertPanelView, TextAlertPropertiesVO>
    {
        private float _visibilityTimeLeft;

        protected override void OnPanelRegister()
        {
            
        }

        protected override void OnPanelRemove()
        {
           
        }

        protected override void OnPropertiesUpdate(TextAlertPropertiesVO newScreenProperties)
        {
            _visibilityTimeLeft = View.TextVisiblityInSec;
            View.SetupTextAlertPanel(newScreenProperties);
        }

        public void Update()
        {
            if (_visibilityTimeLeft > 0f)
            {
                _visibilityTimeLeft -= Time.deltaTime;
                // The fade fires once, because afterwards the timer is no longer above zero;
                // example: 3 seconds fades after about 3 seconds of calls. A duration of 0 or less
                // never fades.
                if (_visibilityTimeLeft <= 0f)
                {
                    View.FadeOutPanel();
                }
            }            
        }
    }
}
