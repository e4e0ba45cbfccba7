using com.elroria.gameEntity.vos.balancing.cost;

namespace com.elroria.gameEntity.vos.instance.cost
{
    /// <summary>
    /// A cost to pay now: the resource and the amount after discounts.
    /// </summary>
    public class CostInstanceVO
    {
        public CostInstanceVO(ICostNodeVO cost)
        {
            ResourceId = cost.ResourceId;
            Amount = cost.Amount;
        }

        public int ResourceId { get; set; }
        public long Amount { get; set; }
    }
}
