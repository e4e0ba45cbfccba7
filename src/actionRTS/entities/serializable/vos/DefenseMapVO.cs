/*
 * Extends the shared map data with defense slots: the copy constructor passes the common fields to
 * MapBaseVO, then turns each slot into a serializable DefenseSlotItemNodeVO.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.elroria.actionRTS.entities.commons.vos;
using UnityEngine;

namespace com.elroria.actionRTS.entities.serializable.vos
{
	/// <summary>
	/// A defense layout asset ("actdefense" + id): its slots and the unit type it allows.
	/// </summary>
	[Serializable]
	public class DefenseMapVO : MapBaseVO, IDefenseMapVO
	{
		public List<DefenseSlotItemNodeVO> _defenseSlots = new List<DefenseSlotItemNodeVO>();

		public DefenseMapVO()
		{
		}

		public DefenseMapVO(IDefenseMapVO original) : base(original)
		{
			AllowedUnitType = original.AllowedUnitType;
			_defenseSlots = original.DefenseSlots.Select(n => new DefenseSlotItemNodeVO(n)).ToList();
		}

		[field: SerializeField]
		public string AllowedUnitType { get; set; }

		public List<IDefenseSlotItemNodeVO> DefenseSlots
		{
			// Built anew from _defenseSlots on each read, so adding to the returned list does not
			// change the map.
			get { return _defenseSlots.Cast<IDefenseSlotItemNodeVO>().ToList(); }
		}
	}
}
