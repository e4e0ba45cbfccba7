/*
 * Carries the repair-info entries for the units shown in the army management dialog; the list
 * starts empty.
 */
using com.elroria.actionRTS.ui.vos;

using System.Collections.Generic;

namespace com.elroria.actionRTS.commons.ui.vos	{
	public class ArmyManagementDialogPropertiesVO : IScreenPropertiesVO {
		public List<UnitRepairInfoPropertiesVO> Units {
			get;
			set;
		}

		public ArmyManagementDialogPropertiesVO() {
			Units = new List<UnitRepairInfoPropertiesVO>();
		}
	}	
}
