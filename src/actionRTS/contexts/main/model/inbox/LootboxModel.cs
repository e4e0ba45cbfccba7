/*
 * Empty lootbox model with no state; battle log params hold lists of these.
 */
namespace com.elroria.actionRTS.contexts.main.model.inbox
{
    public class LootboxModel : ILootboxModel
    {
        public LootboxModel()
        {
        }
    }
}
