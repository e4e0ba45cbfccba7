/*
 * Copies the four numbers of a spawn rectangle, its size in Rows and Columns and its tile Row and
 * Col, from any ISpawnZoneTileVO.
 */
using System;
using com.elroria.actionRTS.entities.commons.vos;
using UnityEngine;

namespace com.elroria.actionRTS.entities.serializable.vos
{
	/// <summary>
	/// A rectangle of tiles where units may spawn.
	/// </summary>
	[Serializable]
	public class SpawnZoneTileVO : ISpawnZoneTileVO
	{
		public SpawnZoneTileVO()
		{
		}

		/// <summary>
		/// No range checks are made, so negative or zero sizes are copied as given.
		/// </summary>
		public SpawnZoneTileVO(ISpawnZoneTileVO original)
		{
			Rows = original.Rows;
			Columns = original.Columns;
			Row = original.Row;
			Col = original.Col;
		}

		[field: SerializeField]
		public int Rows { get; set; }

		[field: SerializeField]
		public int Columns { get; set; }

		[field: SerializeField]
		public int Row { get; set; }

		[field: SerializeField]
		public int Col { get; set; }
	}
}
