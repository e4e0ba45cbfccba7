/*
 * Describes a booster: a columns by rows by height footprint, a range-booster column and row count
 * and an entrance angle, all ints in Unity-serialized fields behind plain properties. Built empty,
 * all six start at 1 except EntranceAngle at 0. Built from an IBoosterItemNodeVO, all six are
 * copied after the base constructor runs.
 */
using com.elroria.actionRTS.entities.serializable.vos;
using com.elroria.gameEntity.vos.balancing.items;
using System;
using UnityEngine;
using com.elroria.actionRTS.balancing.gen.vos.serializable;

namespace com.elroria.actionRTS.balancing.gen.vos.serializable
{
	/// <summary>
	/// BoosterItemNodeVO
	/// </summary>
	[System.Serializable]
	public class BoosterItemNodeVO : ItemNodeVO, IItemNodeVO, IBoosterItemNodeVO
	{
	

		[SerializeField]
		int columns;


		[SerializeField]
		int rows;


		[SerializeField]
		int height;


		[SerializeField]
		int rangeBoosterColumn;


		[SerializeField]
		int rangeBoosterRow;


		[SerializeField]
		int entranceAngle;
	
		// constructor

		public BoosterItemNodeVO()
		{
#region default values
			Columns = 1;
			Rows = 1;
			Height = 1;
			RangeBoosterColumn = 1;
			RangeBoosterRow = 1;
			// 0 matches the int default, so this assignment only makes the starting angle
			// explicit.
			EntranceAngle = 0;
#endregion default values
		}

		public BoosterItemNodeVO(IBoosterItemNodeVO original) : base(original)
		{
			// No value is range-checked, so a source with 0 or negative sizes is copied as is.
			Columns = original.Columns;
			Rows = original.Rows;
			Height = original.Height;
			RangeBoosterColumn = original.RangeBoosterColumn;
			RangeBoosterRow = original.RangeBoosterRow;
			EntranceAngle = original.EntranceAngle;
		}
	
		#region IBoosterItemNodeVO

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

		public int RangeBoosterColumn
		{
			get { return rangeBoosterColumn; }
			set { rangeBoosterColumn = value; }
		}

		public int RangeBoosterRow
		{
			get { return rangeBoosterRow; }
			set { rangeBoosterRow = value; }
		}

		public int EntranceAngle
		{
			get { return entranceAngle; }
			set { entranceAngle = value; }
		}

		#endregion
	
	}

	
}
