namespace com.elroria.actionRTS.contexts.main.vos
{
    /// <summary>
    /// Answer to a quest reward collection: the quest the request was for.
    /// </summary>
    public class CollectQuestRewardsConfirmVO
    {
        public int QuestId { get; set; }
    }
}
