/*
 * Read-only view of a quest: its id, name, type and priority, its progress as current and required
 * values, a completion flag, objective text, and whether a show-me button is shown.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using com.elroria.actionRTS.localization.vos;

namespace com.elroria.actionRTS.contexts.main.model.quests
{
	public interface IQuestModel
	{
		int Id { get; }
		string Name { get; }
		QuestType Type { get; }
		int Priority { get; }
		long CurrentValue { get; }
		long RequiredValue { get; }
		bool IsComplete { get; }
		bool ShowShowMeButton { get; }
		string ObjectiveTitle { get; }
		TextLocalizeVO ObjectiveDescription { get; }
		/// <summary>
		/// Rewards come in two parts: a list of regular rewards plus one separate special reward.
		/// </summary>
		List<RewardVO> GetRewards();
		RewardVO GetSpecialReward();
	}
}
