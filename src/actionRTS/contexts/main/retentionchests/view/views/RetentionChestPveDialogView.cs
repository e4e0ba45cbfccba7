/*
 * Shows the PvE retention chest dialog for one quest. The description text and the visible buttons
 * depend on whether the quest is complete, and the rewards and progress indicator are filled from
 * the quest. A collect click raises CollectRewards with the stored quest id.
 */
using System;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.contexts.main.model.quests;
using com.elroria.actionRTS.localization.view.views;
using com.elroria.actionRTS.ui.view.views;
using UnityEngine;
using UnityEngine.UI;

namespace com.elroria.actionRTS.contexts.main.retentionchests.view.views
{
	public class RetentionChestPveDialogView : DialogScreenView
	{
		public event Action<int> CollectRewards;

		public Button CancelButton;
		public Button CloseButton;
		public Button CollectButton;

		public TextLocalizer Description;

		[SerializeField]
		protected RetentionChestPveIndicatorView Indicator;

		public RewardsView Rewards;
		public TextLocalizer Title;

		private int questId;

		public void Init(IQuestModel quest)
		{
			// Only the id is kept, which is enough for the collect event to say which quest to
			// collect.
			questId = quest.Id;

			// One of two fixed text keys is chosen by completion state.
			Description.Text = quest.IsComplete ? "pve_retentionChest_description_collectable" : "pve_retentionChest_description_progressNormal";

			// Cancel and Collect never show together: an incomplete quest shows only Cancel, and a
			// complete one shows only Collect.
			CancelButton.gameObject.SetActive(!quest.IsComplete);
			CollectButton.gameObject.SetActive(quest.IsComplete);

			Rewards.Init(quest.GetRewards(), quest.GetSpecialReward());
			Indicator.Init(quest);
		}

		protected override void Awake()
		{
			base.Awake();

			// Cancel and Close share one handler, so the two buttons behave the same.
			CancelButton.onClick.AddListener(OnCloseButtonClicked);
			CloseButton.onClick.AddListener(OnCloseButtonClicked);
			CollectButton.onClick.AddListener(OnCollectButtonClicked);
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();

			CancelButton.onClick.RemoveListener(OnCloseButtonClicked);
			CloseButton.onClick.RemoveListener(OnCloseButtonClicked);
			CollectButton.onClick.RemoveListener(OnCollectButtonClicked);
		}

		private void OnCollectButtonClicked()
		{
			OnCollectRewards();
		}

		private void OnCollectRewards()
		{
			// The delegate is copied before the null check, so a handler removed in between cannot
			// lead to a call on null.
			Action<int> collectReward = CollectRewards;
			if (collectReward != null) collectReward(questId);
		}
	}
}
