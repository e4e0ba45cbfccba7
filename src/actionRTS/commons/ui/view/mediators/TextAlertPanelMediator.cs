/*
 * Shows a text alert panel and fades it out once the view's visibility time has run down after the
 * latest update.
 */
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.ui.view.mediators;
using UnityEngine;


namespace com.elroria.actionRTS.commons.ui.view.mediators
{
    public class TextAlertPanelMediator : PanelMediator<TextAlertPanelView, TextAlertPropertiesVO>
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
			// Each update restarts the countdown, so a new alert gets its full visibility time.
			_visibilityTimeLeft = View.TextVisiblityInSec;

			View.SetupTextAlertPanel(newScreenProperties);
        }
		
		public void Update()
		{
			// Once the timer reaches zero this guard stops further decrements, so FadeOutPanel
			// runs only once per alert.
			if(_visibilityTimeLeft > 0)
			{
				_visibilityTimeLeft -= Time.deltaTime;
				if(_visibilityTimeLeft <= 0)
				{
					View.FadeOutPanel();
				}
			}
		}
    }
}
