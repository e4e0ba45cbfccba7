/*
 * Carries the building entries and the player level for the building marker panel; Buildings is
 * null until assigned.
 */
using com.elroria.actionRTS.commons.model;
using com.elroria.actionRTS.ui.vos;

using System.Collections.Generic;

namespace com.elroria.actionRTS.commons.ui.vos	{
	public class BuildingMarkerPanelPropertiesVO : IScreenPropertiesVO {
		public List<IContextMenuItemModel> Buildings {
			get;
			set;
		}

		public int PlayerLevel {
			get;
			set;
		}
		
		public BuildingMarkerPanelPropertiesVO() {
		}
	}	
}
