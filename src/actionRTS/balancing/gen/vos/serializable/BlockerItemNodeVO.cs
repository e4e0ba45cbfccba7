/*
 * Describes a blocker: a type string, an asset name, a columns by rows by height footprint, a
 * fixed height level, a shot-blocking flag and a variation count, in Unity-serialized private
 * fields behind plain properties. The default constructor seeds a 1 by 1 by 1 footprint that
 * blocks shots. The copy constructor does not chain to it and takes every value from any
 * IBlockerItemNodeVO, so those seeds apply only to objects built empty.
 */
using com.elroria.actionRTS.entities.serializable.vos;
using com.elroria.gameEntity.vos.balancing.items;
using com.elroria.actionRTS.entities.commons.vos;
using System;
using UnityEngine;
using com.elroria.actionRTS.balancing.gen.vos.serializable;

namespace com.elroria.actionRTS.balancing.gen.vos.serializable
{
	/// <summary>
	/// BlockerItemNodeVO
	/// </summary>
	[System.Serializable]
	public class BlockerItemNodeVO : ItemNodeVO, IItemNodeVO, IBlockerItemNodeVO, IAssetNameRefVO
	{
	

		[SerializeField]
		string type;


		[SerializeField]
		string assetName;


		[SerializeField]
		int fixedHeightLevel;


		[SerializeField]
		int columns;


		[SerializeField]
		int rows;


		[SerializeField]
		int height;


		[SerializeField]
		bool blocksShots;


		[SerializeField]
		int variations;
	
		// constructor

		public BlockerItemNodeVO()
		{
#region default values
			// Type, AssetName, FixedHeightLevel and Variations get no seed, so an empty-built
			// blocker has null, null, 0 and 0 for them.
			Columns = 1;
			Rows = 1;
			Height = 1;
			BlocksShots = true;
#endregion default values
		}

		public BlockerItemNodeVO(IBlockerItemNodeVO original) : base(original)
		{
			// All eight values come from the source after the base constructor has run; none of
			// the default-constructor seeds are used on this path.
			Type = original.Type;
			AssetName = original.AssetName;
			FixedHeightLevel = original.FixedHeightLevel;
			Columns = original.Columns;
			Rows = original.Rows;
			Height = original.Height;
			BlocksShots = original.BlocksShots;
			Variations = original.Variations;
		}
	
		#region IBlockerItemNodeVO

		public string Type
		{
			get { return type; }
			set { type = value; }
		}

		public string AssetName
		{
			get { return assetName; }
			set { assetName = value; }
		}

		public int FixedHeightLevel
		{
			get { return fixedHeightLevel; }
			set { fixedHeightLevel = value; }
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

		public bool BlocksShots
		{
			get { return blocksShots; }
			set { blocksShots = value; }
		}

		public int Variations
		{
			get { return variations; }
			set { variations = value; }
		}

		#endregion
	
	}

	
}
