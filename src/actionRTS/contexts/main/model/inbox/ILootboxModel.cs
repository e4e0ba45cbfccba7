namespace com.elroria.actionRTS.contexts.main.model.inbox
{
    /// <summary>
    /// A loot box won in a battle, listed in the battle log message.
    /// </summary>
    public interface ILootboxModel
    {
    }
}
