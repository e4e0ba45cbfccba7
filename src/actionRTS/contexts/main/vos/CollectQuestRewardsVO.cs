namespace com.elroria.actionRTS.contexts.main.vos
{
    /// <summary>
    /// Request to collect the rewards of a completed quest.
    /// </summary>
    public class CollectQuestRewardsVO
    {
        public int QuestId { get; set; }
    }
}
