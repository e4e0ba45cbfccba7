namespace com.elroria.actionRTS.contexts.main.model.inbox
{
    /// <summary>
    /// Type-specific data of an inbox message, parsed from its subject (see BattleLogMessageParams).
    /// </summary>
    public interface IInboxMessageParams
    {
    }
}
