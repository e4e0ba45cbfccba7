/*
 * Serializable spawn zone: the copy constructor copies the Default flag, turns each tile rectangle
 * into a SpawnZoneTileVO and copies the focus tile when there is one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.elroria.actionRTS.entities.commons.vos;
using UnityEngine;

namespace com.elroria.actionRTS.entities.serializable.vos
{
	/// <summary>
	/// Where units may spawn: its tiles and the tile to focus on.
	/// </summary>
	[Serializable]
	public class MapSpawnZoneItemNodeVO : IMapSpawnZoneItemNodeVO
	{
		public List<SpawnZoneTileVO> _spawnZoneTiles = new List<SpawnZoneTileVO>();

		/// <summary>
		/// Private but serialized; it is exposed read-only through SpawnZoneFocusTile.
		/// </summary>
		[SerializeField]
		private SpawnZoneFocusTileVO spawnZoneFocusTile;

		public MapSpawnZoneItemNodeVO()
		{
		}

		public MapSpawnZoneItemNodeVO(IMapSpawnZoneItemNodeVO original)
		{
			Default = original.Default;
			List<ISpawnZoneTileVO> tiles = original.SpawnZoneTiles;
			for (int i = 0; i < tiles.Count; i++)
			{
				_spawnZoneTiles.Add(new SpawnZoneTileVO(tiles[i]));
			}
			// When the original has no focus tile, the field of this copy stays null.
			if (original.SpawnZoneFocusTile != null)
			{
				spawnZoneFocusTile = new SpawnZoneFocusTileVO(original.SpawnZoneFocusTile);
			}
		}

		[field: SerializeField]
		public bool Default { get; set; }

		public List<ISpawnZoneTileVO> SpawnZoneTiles
		{
			get { return _spawnZoneTiles.Cast<ISpawnZoneTileVO>().ToList(); }
		}

		public ISpawnZoneFocusTileVO SpawnZoneFocusTile
		{
			get { return spawnZoneFocusTile; }
		}
	}
}
