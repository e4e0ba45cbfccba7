/*
 * Shows the opponent found for a PvP battle and the choices that follow. SetProperties stores the
 * battle id and allowed unit amount and fills in the enemy info. It then splits the rewards so
 * that one matching reward gets its own placeholder, rebuilds the unit list from a template, and
 * shows the first restart cost in a colour that says whether it can be paid. Button clicks are
 * passed on as the StartBattle and RestartMatchmaking events and the base view's
 * CloseButtonClicked, leaving every decision to the subscribers.
 */
using System;
using System.Collections.Generic;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.view.mediators.vos;
using com.elroria.actionRTS.contexts.common.view.views;
using com.elroria.actionRTS.contexts.gameplay.view.views.ui.impl;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.localization.view.views;
using com.elroria.actionRTS.ui.view.views;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace com.elroria.actionRTS.contexts.basemanagement.matchmaking.view.views
{
	public class EnemyFoundDialogView : DialogScreenView
	{
		public event Action StartBattle;
		public event Action RestartMatchmaking;

		[SerializeField]
		protected Button CloseButton;

		[SerializeField]
		protected PlayerInfoView EnemyInfo;

		[SerializeField]
		protected Placeholder PointsRewardPlaceholder;

		[SerializeField]
		protected Button RestartMatchmakingButton;

		[SerializeField]
		protected NumberLocalizer RestartMatchmakingCostText;

		[SerializeField]
		protected RewardsView Rewards;

		[SerializeField]
		protected Button StartBattleButton;

		[SerializeField]
		protected CanvasGroup UnitOverviewCanvasGroup;

		[SerializeField]
		protected UnitInfoBattleStatusView UnitInfoTemplate;

		[SerializeField]
		protected Transform UnitInfoListContent;

		[SerializeField]
		protected TextLocalizer AllowedUnitCountText;

		[SerializeField]
		protected Color InsufficientFundColor = Color.red;

		[SerializeField]
		protected Color SufficientFundColor = Color.white;

		/// <summary>
		/// Set in SetProperties; the events carry no arguments, so these properties are how a
		/// listener reads the battle id and the unit limit.
		/// </summary>
		public int BattleId { get; set; }
		public int AllowedUnitAmount { get; set; }

		public void SetProperties(EnemyFoundDialogPropertiesVO properties, UnityAction<int> onUnitInfoClicked)
		{
			BattleId = properties.BattleInfo.BattleId;
			AllowedUnitAmount = properties.AllowedUnitAmount;

			EnemyInfo.Init(properties.BattleInfo.EnemyInfo);
			RestartMatchmakingButton.onClick.AddListener(OnRestartMatchmaking);
			StartBattleButton.onClick.AddListener(OnStartBattle);
			CloseButton.onClick.AddListener(() => { CloseButtonClicked(); });

			InitRewards(properties.BattleInfo.Rewards);

			UpdateUnitOverview(properties.UnitInfoList, properties.AllowedUnitAmount, onUnitInfoClicked);
			UpdateRestartMatchmakingCosts(properties.RestartMatchmakingCosts);
		}

		/// <summary>
		/// A null list leaves both reward areas untouched. Each reward whose id equals 101000006
		/// becomes pointsReward (the last one if several match), and all others go to the shared
		/// Rewards view, which is cleaned before it is filled. For example, ids [5, 101000006, 7]
		/// put 5 and 7 in Rewards and the middle one in the placeholder.
		/// </summary>
		private void InitRewards(List<gameplay.view.signals.vo.RewardVO> rewards)
		{
			if (rewards != null)
			{
				gameplay.view.signals.vo.RewardVO pointsReward = null;
				List<gameplay.view.signals.vo.RewardVO> removedRewards = new List<gameplay.view.signals.vo.RewardVO>();
				for (int i = 0; i < rewards.Count; i++)
				{
					gameplay.view.signals.vo.RewardVO reward = rewards[i];
					if (reward.RewardId == 101000006)
					{
						pointsReward = reward;
					}
					else
					{
						removedRewards.Add(reward);
					}
				}

				Rewards.Clean();
				Rewards.Init(removedRewards, null);
				if (pointsReward != null)
				{
					// The placeholder creates its item view only when such a reward exists, so
					// without one it stays empty.
					RewardItemView pointsRewardItem = PointsRewardPlaceholder.Init<RewardItemView>();
					pointsRewardItem.Init(pointsReward);
				}
			}
		}

		/// <summary>
		/// The overview is hidden and emptied first, then shown again only for a non-empty list, so
		/// a null or empty list leaves it hidden. Each entry gets its own copy of the template with
		/// the click callback. The allowed amount replaces the {AMOUNT} token in either case.
		/// </summary>
		private void UpdateUnitOverview(List<UnitInfoVO> unitList, int allowedUnitCount, UnityAction<int> onUnitInfoClicked)
		{
			UnitOverviewCanvasGroup.gameObject.SetActive(false);
			ClearUnitOverview();

			if (unitList != null && unitList.Count > 0)
			{
				UnitOverviewCanvasGroup.gameObject.SetActive(true);
				for (int i = 0; i < unitList.Count; i++)
				{
					UnitInfoBattleStatusView item = Object.Instantiate(UnitInfoTemplate);
					// Passing false keeps the copy's local position rather than its world
					// position, and the scale is then set to one after re-parenting.
					item.transform.SetParent(UnitInfoListContent, false);
					item.transform.localScale = Vector3.one;
					item.gameObject.SetActive(true);

					item.SetProperties(unitList[i]);
					item.AddOnClickListener(onUnitInfoClicked);
				}
			}

			AllowedUnitCountText.AddReplacement("{AMOUNT}", allowedUnitCount.ToString());
		}

		private void UpdateRestartMatchmakingCosts(List<CostInfoPropertiesVO> restartMatchmakingCosts)
		{
			// Only the first cost is shown; an empty list leaves the earlier text and colour
			// unchanged.
			if (restartMatchmakingCosts.Count > 0)
			{
				RestartMatchmakingCostText.Value = restartMatchmakingCosts[0].Value;
				RestartMatchmakingCostText.TextObject.color = restartMatchmakingCosts[0].IsSufficient ? SufficientFundColor : InsufficientFundColor;
			}
		}

		private void ClearUnitOverview()
		{
			Transform listContent = UnitInfoListContent.transform;
			// Children are walked from last to first because detaching one shifts the indices of
			// the ones after it. Detaching before Destroy takes the child out of the list at once,
			// since Unity only carries out Destroy at the end of the frame.
			for (int i = listContent.childCount - 1; i >= 0; i--)
			{
				Transform child = listContent.GetChild(i);
				child.SetParent(null);
				Destroy(child.gameObject);
			}
		}

		private void OnRestartMatchmaking()
		{
			// Raised only when something has subscribed, so a click with no listener does nothing.
			if (RestartMatchmaking != null)
			{
				RestartMatchmaking();
			}
		}

		private void OnStartBattle()
		{
			if (StartBattle != null)
			{
				StartBattle();
			}
		}
	}
}
