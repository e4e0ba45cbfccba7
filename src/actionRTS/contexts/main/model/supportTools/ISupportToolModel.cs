/*
 * One support tool at a given level: its ids, names, damage, cost and asset, the grid tiles it
 * affects, and the building ids it leaves unaffected.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;

namespace com.elroria.actionRTS.contexts.main.model.supportTools
{
	public interface ISupportToolModel
	{
		int Id { get; }
		string Name { get; }
		int LevelId { get; }
		string LevelName { get; }
		int Level { get; }
		float Damage { get; }
		long Cost { get; }
		List<int> UnaffectedBuildingId { get; }
		List<GridIndex> AffectedTiles { get; }
		string AssetName { get; }
	}
}
