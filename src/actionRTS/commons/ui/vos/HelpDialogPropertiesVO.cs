/*
 * Options for the help dialog; ContentPage starts as TowerRanges and MaxPageIndexShown starts at
 * -1.
 */
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.commons.ui.vos	{
	public class HelpDialogPropertiesVO : IScreenPropertiesVO {
		public bool IsTeaching;
		public HelpDialogView.HelpTrigger HelpTrigger;
		public HelpDialogView.HelpDialogContent ContentPage = HelpDialogView.HelpDialogContent.TowerRanges;
		public int MaxPageIndexShown = -1;
	
		public HelpDialogPropertiesVO() {
		}
	}	
}
