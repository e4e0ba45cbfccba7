/*
 * A spawn zone tile with a Row and Col plus Rows and Columns counts.
 */
namespace com.elroria.actionRTS.entities.commons.vos
{
	public interface ISpawnZoneTileVO
	{
		int Rows { get; set; }
		int Columns { get; set; }
		int Row { get; set; }
		int Col { get; set; }
		
	}
}
