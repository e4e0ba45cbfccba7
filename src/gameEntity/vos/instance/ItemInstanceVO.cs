using com.elroria.gameEntity.vos.balancing.items;

namespace com.elroria.gameEntity.vos.instance
{
    /// <summary>
    /// A balancing item held in some amount.
    /// </summary>
    public class ItemInstanceVO
    {
        public IItemNodeVO Item { get; set; }
        public long Amount { get; set; }
    }
}
