namespace com.elroria.actionRTS.contexts.main.vos
{
    /// <summary>
    /// Request to replay the battle of an inbox battle log; -1 as ServerBattleId means no replay.
    /// </summary>
    public class StartBattleReplayVO
    {
        public StartBattleReplayVO()
        {
            ServerBattleId = -1;
        }

        public int ServerBattleId { get; set; }

        public int MessageId { get; set; }
    }
}
