/*
 * The terrain asset name for a map, plus its row and column offsets.
 */
using com.elroria.gameEntity.vos.balancing.maps;

namespace com.elroria.actionRTS.entities.commons.vos
{
	public interface IMapTerrainNodeVO
	{
		string AssetName { get; set; }
		int RowOffset { get; set; }
		int ColumnOffset { get; set; }
	}
}
