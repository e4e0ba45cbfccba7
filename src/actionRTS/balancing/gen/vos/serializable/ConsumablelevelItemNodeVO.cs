/*
 * Describes one level of a consumable: buffs and costs lists plus the consumable id and the level
 * number. The lists are public fields Unity serializes, and the two ints sit in serialized private
 * fields. Built empty, both lists are empty and both ints are 0. Built from an
 * IConsumablelevelItemNodeVO, each buff and cost becomes a new node in source order and the ints
 * are copied.
 */
using com.elroria.actionRTS.entities.serializable.vos;
using com.elroria.gameEntity.vos.balancing.items;
using com.elroria.gameEntity.vos.balancing.cost;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.elroria.actionRTS.balancing.gen.vos.serializable;

namespace com.elroria.actionRTS.balancing.gen.vos.serializable
{
	/// <summary>
	/// ConsumablelevelItemNodeVO
	/// </summary>
	[System.Serializable]
	public class ConsumablelevelItemNodeVO : ItemNodeVO, IItemNodeVO, IConsumablelevelItemNodeVO
	{
	
		public List<BuffNodeVO> _buffs = new List<BuffNodeVO>();


		public List<CostNodeVO> _costs = new List<CostNodeVO>();


		[SerializeField]
		int consumableId;


		[SerializeField]
		int level;
	
		// constructor

		public ConsumablelevelItemNodeVO()
		{
		}

		public ConsumablelevelItemNodeVO(IConsumablelevelItemNodeVO original) : base(original)
		{
			for (int i = 0; i < original.Buffs.Count; i++)
			{
				_buffs.Add( new BuffNodeVO( original.Buffs[i] ) );
			}
			for (int i = 0; i < original.Costs.Count; i++)
			{
				_costs.Add( new CostNodeVO( original.Costs[i] ) );
			}
			ConsumableId = original.ConsumableId;
			Level = original.Level;
		}
	
		#region IConsumablelevelItemNodeVO

		public List<IBuffNodeVO> Buffs
		{
			// Buffs and Costs each return a fresh list per read, so edits to that list never reach
			// _buffs or _costs.
			get { return _buffs.Cast< IBuffNodeVO >().ToList(); }
		}

		public List<ICostNodeVO> Costs
		{
			get { return _costs.Cast< ICostNodeVO >().ToList(); }
		}

		public int ConsumableId
		{
			get { return consumableId; }
			set { consumableId = value; }
		}

		public int Level
		{
			get { return level; }
			set { level = value; }
		}

		#endregion
	
	}

	
}
