/*
 * Copies the terrain asset name and its row and column offsets from any IMapTerrainNodeVO into
 * auto-properties whose backing fields Unity serializes.
 */
using System;
using com.elroria.actionRTS.entities.commons.vos;
using UnityEngine;

namespace com.elroria.actionRTS.entities.serializable.vos
{
	/// <summary>
	/// The terrain asset of a map and its offset.
	/// </summary>
	[Serializable]
	public class MapTerrainNodeVO : IMapTerrainNodeVO
	{
		public MapTerrainNodeVO()
		{
		}

		/// <summary>
		/// Plain value copy: the asset name string is taken as it is, without being checked or
		/// loaded.
		/// </summary>
		public MapTerrainNodeVO(IMapTerrainNodeVO original)
		{
			AssetName = original.AssetName;
			RowOffset = original.RowOffset;
			ColumnOffset = original.ColumnOffset;
		}

		[field: SerializeField]
		public string AssetName { get; set; }

		[field: SerializeField]
		public int RowOffset { get; set; }

		[field: SerializeField]
		public int ColumnOffset { get; set; }
	}
}
