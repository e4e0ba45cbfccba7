using System.Collections.Generic;

using UnityEngine;

using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.ui.vos;
using com.elroria.actionRTS.contexts.main.model.defense;
namespace com.elroria.actionRTS.contexts.defense.view.mediators.ui.vos
{
	/// <summary>
	/// Properties for main defense panel.
	/// </summary>
	public class MainDefensePanelPropertiesVO : IScreenPropertiesVO
	{
		/// <summary>
		/// All requirements for new defensive items to be built/upgraded.
		/// </summary>
		/// <value>
		/// All requirements for new defensive items to be built/upgraded.
		/// </value>
		public List<IDefenseRequirementItemModel> Requirements { get; set; }
	}
}
