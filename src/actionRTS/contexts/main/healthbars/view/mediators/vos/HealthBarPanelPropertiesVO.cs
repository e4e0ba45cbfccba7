/*
 * Screen properties passed when the health bar panel opens, carrying a building list that
 * InitHealthBarUICommand leaves unset.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.commons.model;
using com.elroria.actionRTS.ui.vos;
namespace com.elroria.actionRTS.contexts.main.healthbars.view.mediators.vos
{
	public class HealthBarPanelPropertiesVO : IScreenPropertiesVO
	{
		public List<IContextMenuItemModel> Buildings { get; set; }
	}
}
