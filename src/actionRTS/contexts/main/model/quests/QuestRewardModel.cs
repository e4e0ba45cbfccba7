/*
 * Plain data holder pairing a reward id with an amount, exposed as IQuestRewardModel.
 */
namespace com.elroria.actionRTS.contexts.main.model.quests
{
    public class QuestRewardModel : IQuestRewardModel
    {
        #region Properties

        public int RewardId { get; set; }
        public int Amount { get; set; }

        #endregion
    }
}
