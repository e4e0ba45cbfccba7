/*
 * Wraps a property node VO as an inventory item, keeping the VO in its own typed property and
 * taking constness from its Constant flag.
 */
using com.elroria.gameEntity.vos.balancing.items;

namespace com.elroria.gameEntity.model.items
{
    /// <summary>
    /// An inventory entry for a balancing property.
    /// </summary>
    public class PropertyItem : InventoryItem
    {
        public PropertyItem(IPropertyItemNodeVO propertyNodeVO) : base(propertyNodeVO)
        {
            PropertyNodeVO = propertyNodeVO;
        }

        public IPropertyItemNodeVO PropertyNodeVO { get; private set; }

        public override bool IsConstant
        {
            // Read from the VO on each call, so this follows any later change to Constant.
            get { return PropertyNodeVO.Constant; }
        }
    }
}
