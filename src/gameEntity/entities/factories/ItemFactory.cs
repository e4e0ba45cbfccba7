/*
 * Picks the inventory item class for a balancing node. For own property nodes, the checks run in
 * the order buffable, formula, intervalled. Non-own properties become a plain PropertyItem, and
 * non-property nodes a base InventoryItem.
 */
namespace com.elroria.gameEntity.entities.factories
{
	using model.items;
	using vos.balancing.items;

	public class ItemFactory 
	{

		public ItemFactory () { }

		#region Injections

		[Inject] 
		public AFormulaFactory FormulaFactory { get; set; }

        #endregion

        public InventoryItem Create(IItemNodeVO itemNodeVO, Inventory inventory, bool isOwn)
        {
            InventoryItem itemInstance = null;
            if (itemNodeVO is IPropertyItemNodeVO)
            {
                IPropertyItemNodeVO propVo = itemNodeVO as IPropertyItemNodeVO;
                if (isOwn && propVo.Buffable)
                {
                    itemInstance = new BuffablePropertyItem(propVo);
                }
                else if (isOwn && !string.IsNullOrEmpty(propVo.Formula))
                {
                    itemInstance = new FormulaPropertyItem(propVo, FormulaFactory.Create(inventory, propVo.Formula));
                }
                else if (isOwn && propVo.IntervalPropertyID != 0)
                {
                    itemInstance = new IntervalledPropertyItem(propVo, propVo.IntervalPropertyID);
                }
                else
                {
                    itemInstance = new PropertyItem(propVo);
                }
            }

            if (itemInstance == null)
            {
                itemInstance = new InventoryItem(itemNodeVO);
            }
            
            return itemInstance;
        }

    }
}
