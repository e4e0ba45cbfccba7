using System;
using System.Collections.Generic;
using System.Linq;
using com.elroria.gameEntity.vos.balancing.entities;
using UnityEngine;

namespace com.elroria.actionRTS.entities.serializable.vos
{
	/// <summary>
	/// The "Inventories" asset: every inventory definition. The copy constructor builds it from
	/// parsed data such as InventoriesXmlVO.Inventories.
	/// </summary>
	[Serializable]
	public class InventoriesVO : ScriptableObject
	{
		public List<InventoryVO> _inventories = new List<InventoryVO>();

		public InventoriesVO()
		{
		}

		public InventoriesVO(List<IInventoryVO> original)
		{
			for (int i = 0; i < original.Count; i++)
			{
				_inventories.Add(new InventoryVO(original[i]));
			}
		}

		/// <summary>
		/// Returns a new list each call; changes must be made on _inventories.
		/// </summary>
		public List<IInventoryVO> Inventories
		{
			get { return _inventories.Cast<IInventoryVO>().ToList(); }
		}
	}
}
