/*
 * Places a map object, given by object and XML ID, at a row and column.
 */
namespace com.elroria.gameEntity.vos.balancing.maps
{
    public interface IMapNodeVO
    {
        int MapObjectId { get; set; }
        int XmlId { get; set; }
        int Row { get; set; }
        int Col { get; set; }
    }
}
