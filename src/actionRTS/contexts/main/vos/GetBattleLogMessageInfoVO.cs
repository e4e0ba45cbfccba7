namespace com.elroria.actionRTS.contexts.main.vos
{
    /// <summary>
    /// Request for the full battle log of one inbox message.
    /// </summary>
    public class GetBattleLogMessageInfoVO
    {
        public int MessageId { get; set; }
    }
}
