/*
 * Tells the Google Play Games Services dialog whether the player is connected to the Google Play
 * service.
 */
using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.commons.ui.vos	{
	public class GoogleGameServicesDialogPropertiesVO : IScreenPropertiesVO {

		public bool IsPlayerConnectedToGooglePlayService {
			get;
			set;
		}
		
		public GoogleGameServicesDialogPropertiesVO() {
		}
	}	
}
