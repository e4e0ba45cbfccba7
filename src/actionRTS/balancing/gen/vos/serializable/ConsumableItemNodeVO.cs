/*
 * Describes a consumable: a list of allowed units, slot and consume type strings and a default
 * stack size. The allowed units are AllowedUnitItemNodeVO entries in a public list field Unity
 * serializes. The copy constructor rebuilds each entry from any IConsumableItemNodeVO, then copies
 * the three scalars.
 */
using com.elroria.actionRTS.entities.serializable.vos;
using com.elroria.gameEntity.vos.balancing.items;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.elroria.actionRTS.balancing.gen.vos.serializable;

namespace com.elroria.actionRTS.balancing.gen.vos.serializable
{
	/// <summary>
	/// ConsumableItemNodeVO
	/// </summary>
	[System.Serializable]
	public class ConsumableItemNodeVO : ItemNodeVO, IItemNodeVO, IConsumableItemNodeVO
	{
	
		public List<AllowedUnitItemNodeVO> _allowedUnits = new List<AllowedUnitItemNodeVO>();


		[SerializeField]
		string slotType;


		[SerializeField]
		string consumeType;


		[SerializeField]
		int defaultStackSize;
	
		// constructor

		public ConsumableItemNodeVO()
		{
		}

		public ConsumableItemNodeVO(IConsumableItemNodeVO original) : base(original)
		{
			// original.AllowedUnits must not be null. A source with three allowed units yields
			// three new AllowedUnitItemNodeVO objects in the same order, each carrying its
			// source's XmlId.
			for (int i = 0; i < original.AllowedUnits.Count; i++)
			{
				_allowedUnits.Add( new AllowedUnitItemNodeVO( original.AllowedUnits[i] ) );
			}
			SlotType = original.SlotType;
			ConsumeType = original.ConsumeType;
			DefaultStackSize = original.DefaultStackSize;
		}
	
		#region IConsumableItemNodeVO

		public List<IAllowedUnitItemNodeVO> AllowedUnits
		{
			get { return _allowedUnits.Cast< IAllowedUnitItemNodeVO >().ToList(); }
		}

		public string SlotType
		{
			get { return slotType; }
			set { slotType = value; }
		}

		public string ConsumeType
		{
			get { return consumeType; }
			set { consumeType = value; }
		}

		public int DefaultStackSize
		{
			get { return defaultStackSize; }
			set { defaultStackSize = value; }
		}

		#endregion
	
	}

	
}
