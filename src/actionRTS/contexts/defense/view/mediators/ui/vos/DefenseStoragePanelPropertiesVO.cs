using System.Collections.Generic;

using UnityEngine;

using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.ui.vos;
using com.elroria.actionRTS.contexts.main.model.defense;
namespace com.elroria.actionRTS.contexts.defense.view.mediators.ui.vos
{
	/// <summary>
	/// Properties for defense storage panel.
	/// </summary>
	public class DefenseStoragePanelPropertiesVO : IScreenPropertiesVO
	{
		/// <summary>
		/// All defensive items in storage.
		/// </summary>
		/// <value>
		/// All defensive items in storage.
		/// </value>
		public List<IDefenseStorageItemModel> Items { get; set; }
	}
}
