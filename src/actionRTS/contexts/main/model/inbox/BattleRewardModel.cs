/*
 * Plain data holder pairing a reward id with an integer value, exposed as IBattleRewardModel.
 */
namespace com.elroria.actionRTS.contexts.main.model.inbox
{
    public class BattleRewardModel : IBattleRewardModel
    {
        #region Properties

        public int RewardId { get; set; }

        public int Value { get; set; }

        #endregion
    }
}
