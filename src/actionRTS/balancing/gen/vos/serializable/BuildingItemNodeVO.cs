/*
 * Describes a building type: a buffs list, defense, slot, target and building type strings,
 * resource and unlock-unit ids, a max count, a columns by rows by height footprint and four flags.
 * Plain properties front Unity-serialized private fields, and the buffs sit in a public list field
 * that needs no [SerializeField]. The copy constructor turns any IBuildingItemNodeVO into this
 * type, rebuilding each buff as a new BuffNodeVO and copying every scalar.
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
	/// BuildingItemNodeVO
	/// </summary>
	[System.Serializable]
	public class BuildingItemNodeVO : ItemNodeVO, IItemNodeVO, IBuildingItemNodeVO
	{
	
		/// <summary>
		/// Edits made through this field change the stored buffs; lists returned by Buffs are
		/// separate copies.
		/// </summary>
		public List<BuffNodeVO> _buffs = new List<BuffNodeVO>();


		[SerializeField]
		string defenseType;


		[SerializeField]
		string slotType;


		[SerializeField]
		int resourceId;


		[SerializeField]
		string type;


		[SerializeField]
		string targetType;


		[SerializeField]
		int maxCount;


		[SerializeField]
		int unlockUnitId;


		[SerializeField]
		bool stealth;


		[SerializeField]
		int columns;


		[SerializeField]
		int rows;


		[SerializeField]
		int height;


		[SerializeField]
		bool explodesWhenMovedOnto;


		[SerializeField]
		bool demolishable;


		[SerializeField]
		bool ignoresShadowing;
	
		// constructor

		public BuildingItemNodeVO()
		{
#region default values
			// Type starts as the string "none" rather than null, whereas DefenseType, SlotType and
			// TargetType get no seed and start null, and ResourceId, MaxCount and UnlockUnitId
			// start at 0.
			Type = "none";
			Stealth = false;
			Columns = 1;
			Rows = 1;
			Height = 1;
			ExplodesWhenMovedOnto = false;
			Demolishable = false;
			IgnoresShadowing = false;
#endregion default values
		}

		public BuildingItemNodeVO(IBuildingItemNodeVO original) : base(original)
		{
			// original.Buffs must not be null, since its Count is read. With a source holding two
			// buffs, _buffs ends with two new BuffNodeVO objects in the same order, each built
			// from its counterpart.
			for (int i = 0; i < original.Buffs.Count; i++)
			{
				_buffs.Add( new BuffNodeVO( original.Buffs[i] ) );
			}
			DefenseType = original.DefenseType;
			SlotType = original.SlotType;
			ResourceId = original.ResourceId;
			Type = original.Type;
			TargetType = original.TargetType;
			MaxCount = original.MaxCount;
			UnlockUnitId = original.UnlockUnitId;
			Stealth = original.Stealth;
			Columns = original.Columns;
			Rows = original.Rows;
			Height = original.Height;
			ExplodesWhenMovedOnto = original.ExplodesWhenMovedOnto;
			Demolishable = original.Demolishable;
			IgnoresShadowing = original.IgnoresShadowing;
		}
	
		#region IBuildingItemNodeVO

		public List<IBuffNodeVO> Buffs
		{
			// Each read builds a fresh list through Cast and ToList, so Buffs.Add(x) leaves _buffs
			// at its old count, while the buff objects inside are the same ones held in _buffs.
			get { return _buffs.Cast< IBuffNodeVO >().ToList(); }
		}

		public string DefenseType
		{
			get { return defenseType; }
			set { defenseType = value; }
		}

		public string SlotType
		{
			get { return slotType; }
			set { slotType = value; }
		}

		public int ResourceId
		{
			get { return resourceId; }
			set { resourceId = value; }
		}

		public string Type
		{
			get { return type; }
			set { type = value; }
		}

		public string TargetType
		{
			get { return targetType; }
			set { targetType = value; }
		}

		public int MaxCount
		{
			get { return maxCount; }
			set { maxCount = value; }
		}

		public int UnlockUnitId
		{
			get { return unlockUnitId; }
			set { unlockUnitId = value; }
		}

		public bool Stealth
		{
			get { return stealth; }
			set { stealth = value; }
		}

		public int Columns
		{
			get { return columns; }
			set { columns = value; }
		}

		public int Rows
		{
			get { return rows; }
			set { rows = value; }
		}

		public int Height
		{
			get { return height; }
			set { height = value; }
		}

		public bool ExplodesWhenMovedOnto
		{
			get { return explodesWhenMovedOnto; }
			set { explodesWhenMovedOnto = value; }
		}

		public bool Demolishable
		{
			get { return demolishable; }
			set { demolishable = value; }
		}

		public bool IgnoresShadowing
		{
			get { return ignoresShadowing; }
			set { ignoresShadowing = value; }
		}

		#endregion
	
	}

	
}
