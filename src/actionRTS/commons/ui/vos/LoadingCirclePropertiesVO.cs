/*
 * Carries no data and only gives the loading circle screen a properties type.
 */
using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.commons.ui.vos	{
	public class LoadingCirclePropertiesVO : IScreenPropertiesVO {		
		public LoadingCirclePropertiesVO() {
		}
	}	
}
