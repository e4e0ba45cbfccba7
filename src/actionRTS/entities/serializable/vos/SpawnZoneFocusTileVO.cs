using System;
using com.elroria.actionRTS.entities.commons.vos;
using UnityEngine;

namespace com.elroria.actionRTS.entities.serializable.vos
{
	/// <summary>
	/// The tile the camera looks at for a spawn zone.
	/// </summary>
	[Serializable]
	public class SpawnZoneFocusTileVO : ISpawnZoneFocusTileVO
	{
		public SpawnZoneFocusTileVO()
		{
		}

		public SpawnZoneFocusTileVO(ISpawnZoneFocusTileVO original)
		{
			Row = original.Row;
			Column = original.Column;
		}

		[field: SerializeField]
		public int Row { get; set; }

		[field: SerializeField]
		public int Column { get; set; }
	}
}
