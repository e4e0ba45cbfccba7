/*
 * Grid position, as a row and a column, of a spawn zone's focus tile.
 */
namespace com.elroria.actionRTS.entities.commons.vos
{
	public interface ISpawnZoneFocusTileVO
	{
		int Row { get; set; }
		int Column { get; set; }
	}
}
