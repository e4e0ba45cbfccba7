using com.elroria.gameEntity.model.items.components;
using com.elroria.gameEntity.vos.balancing.items;

namespace com.elroria.gameEntity.model.items
{
    /// <summary>
    /// A property that grows over time; the inventory factory attaches its Interval when the
    /// inventory holds the interval property.
    /// </summary>
    public class IntervalledPropertyItem : PropertyItem
    {
        public IntervalledPropertyItem(IPropertyItemNodeVO propertyNodeVO, int intervalPropertyId) : base(propertyNodeVO)
        {
            IntervalPropertyId = intervalPropertyId;
        }

        public int IntervalPropertyId { get; private set; }

        public Interval Interval { get; set; }

        public override void Dispose()
        {
            if (Interval != null)
            {
                Interval.Dispose();
                Interval = null;
            }
            base.Dispose();
        }
    }
}
