using com.elroria.actionRTS.contexts.main.model.inbox;

namespace com.elroria.actionRTS.contexts.main.vos
{
    /// <summary>
    /// Answer to a battle log request: the message with its log filled in, or null when it is not
    /// known.
    /// </summary>
    public class GetBattleLogMessageInfoConfirmVO
    {
        public IInboxMessageModel Message { get; set; }
    }
}
