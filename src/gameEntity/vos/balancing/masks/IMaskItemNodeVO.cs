/*
 * Item node with a mask string and a read-only ID prefix.
 */
namespace com.elroria.gameEntity.vos.balancing.masks
{
    public interface IMaskItemNodeVO : com.elroria.gameEntity.vos.balancing.items.IItemNodeVO
    {
        string Mask { get; set; }
        int IDPrefix { get; }
    }
}
