/*
 * Declares a reward id and amount that callers can read but not set.
 */
namespace com.elroria.actionRTS.contexts.main.model.quests
{
	public interface IQuestRewardModel
	{
		int RewardId
		{
			get;
		}

		int Amount
		{
			get;
		}
	}
}
