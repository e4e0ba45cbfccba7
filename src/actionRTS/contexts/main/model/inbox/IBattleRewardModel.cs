/*
 * Declares a reward model with a settable reward id and integer value.
 */
namespace com.elroria.actionRTS.contexts.main.model.inbox
{
	public interface IBattleRewardModel
	{
		int RewardId
		{
			get;
			set;
		}

		int Value
		{
			get;
			set;
		}
	}
}
