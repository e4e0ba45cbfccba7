/*
 * Describes a decoration: an asset name, a random-rotation flag, a columns by rows by height
 * footprint and a variation count, in Unity-serialized private fields behind plain properties. The
 * copy constructor takes all six values from any IDecorationItemNodeVO, so the default-constructor
 * seeds matter only for objects built empty.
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
	/// DecorationItemNodeVO
	/// </summary>
	[System.Serializable]
	public class DecorationItemNodeVO : ItemNodeVO, IItemNodeVO, IDecorationItemNodeVO, IAssetNameRefVO
	{
	

		[SerializeField]
		string assetName;


		[SerializeField]
		bool randomRotation;


		[SerializeField]
		int columns;


		[SerializeField]
		int rows;


		[SerializeField]
		int height;


		[SerializeField]
		int variations;
	
		// constructor

		public DecorationItemNodeVO()
		{
#region default values
			// An empty-built decoration is 1 by 1 by 1 with rotation off; AssetName gets no seed
			// and stays null, and Variations stays 0.
			RandomRotation = false;
			Columns = 1;
			Rows = 1;
			Height = 1;
#endregion default values
		}

		public DecorationItemNodeVO(IDecorationItemNodeVO original) : base(original)
		{
			// Values are copied as given, with no check that the footprint sizes are positive.
			AssetName = original.AssetName;
			RandomRotation = original.RandomRotation;
			Columns = original.Columns;
			Rows = original.Rows;
			Height = original.Height;
			Variations = original.Variations;
		}
	
		#region IDecorationItemNodeVO

		public string AssetName
		{
			get { return assetName; }
			set { assetName = value; }
		}

		public bool RandomRotation
		{
			get { return randomRotation; }
			set { randomRotation = value; }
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

		public int Variations
		{
			get { return variations; }
			set { variations = value; }
		}

		#endregion
	
	}

	
}
