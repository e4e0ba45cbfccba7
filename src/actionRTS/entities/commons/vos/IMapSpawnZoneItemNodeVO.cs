/*
 * A spawn zone: its tiles, a focus tile, and a settable Default flag.
 */
using System;
using System.Collections.Generic;

namespace com.elroria.actionRTS.entities.commons.vos
{
	public interface IMapSpawnZoneItemNodeVO
	{
		Boolean Default { get; set; }
		List<ISpawnZoneTileVO> SpawnZoneTiles { get; }
		ISpawnZoneFocusTileVO SpawnZoneFocusTile { get; }
	}
}
