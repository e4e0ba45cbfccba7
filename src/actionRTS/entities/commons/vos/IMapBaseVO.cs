/*
 * Fields shared by map definitions: id, name, grid size in rows and columns, a type string, win,
 * lose and star conditions, version info, terrain and spawn zones.
 */
using System.Collections.Generic;
using com.elroria.gameEntity.vos.balancing;

namespace com.elroria.actionRTS.entities.commons.vos
{

	public interface IMapBaseVO
	{
		int Id { get; set; }
		string Name { get; set; }
		int Rows { get; set; }
		int Columns { get; set; }
		string Type { get; set; }
		IMapConditionsNodeVO Conditions { get; }
		IVersionInfoVO VersionInfo { get; }
		IMapTerrainNodeVO Terrain { get; }
		List<IMapSpawnZoneItemNodeVO> SpawnZones { get; }
	}
}
