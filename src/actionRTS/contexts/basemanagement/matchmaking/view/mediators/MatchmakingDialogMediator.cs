/*
 * Runs the matchmaking start dialog. On each properties update it asks for the player's own
 * PvP-points ranking info and shows the reply in the view. Pressing Find enemy sends
 * GetOldPvpOpponentSignal, and its confirmation decides what comes next. On success this dialog
 * closes and either the enemy-found dialog opens at once with the opponent already returned, or
 * the looking-for-opponent dialog opens with the server's estimated wait. Listeners are added in
 * OnDialogRegister and removed in OnDialogRemove as matching pairs.
 */
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.controller.signals.network;
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.controller.signals.network.vos;
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.view.mediators.vos;
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.view.signals.network;
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.view.signals.ui;
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.view.signals.ui.vos;
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.view.views;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.rankings.controller.signals;
using com.elroria.actionRTS.contexts.main.rankings.controller.signals.vos;
using com.elroria.actionRTS.contexts.main.rankings.enums;
using com.elroria.actionRTS.contexts.main.rankings.view.signals;
using com.elroria.actionRTS.ui.view.mediators;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.basemanagement.matchmaking.view.mediators
{
	public class MatchmakingDialogMediator : DialogMediator<MatchmakingDialogView, MatchmakingDialogPropertiesVO>
	{
		[Inject]
		public GetOwnPlayerRankingInfoConfirmSignal GetOwnPlayerRankingInfoConfirmSignal { get; set; }

		[Inject]
		public GetOwnPlayerRankingInfoSignal GetOwnPlayerRankingInfoSignal { get; set; }

		[Inject]
		public OpenLookingForOpponentDialogSignal OpenLookingForOpponentDialogSignal { get; set; }

		[Inject]
		public GetOldPvpOpponentSignal GetOldPvpOpponentSignal { get; set; }

		[Inject]
		public GetOldPvpOpponentConfirmSignal GetOldPvpOpponentConfirmSignal { get; set; }

		[Inject]
		public OpenEnemyFoundDialogSignal OpenEnemyFoundDialogSignal { get; set; }

		protected override void OnDialogRegister()
		{
			GetOldPvpOpponentConfirmSignal.AddListener(OnStartMatchmakingConfirm);
			GetOwnPlayerRankingInfoConfirmSignal.AddListener(OnGetOwnPlayerRankingInfoConfirm);

			View.FindEnemyClicked += OnFindEnemyClicked;
		}

		protected override void OnDialogRemove()
		{
			GetOldPvpOpponentConfirmSignal.RemoveListener(OnStartMatchmakingConfirm);
			GetOwnPlayerRankingInfoConfirmSignal.RemoveListener(OnGetOwnPlayerRankingInfoConfirm);

			View.FindEnemyClicked -= OnFindEnemyClicked;
		}

		protected override void OnPropertiesUpdate(MatchmakingDialogPropertiesVO properties)
		{
			// The properties object carries no data; its arrival only triggers a fresh ranking
			// request, answered through OnGetOwnPlayerRankingInfoConfirm.
			GetOwnPlayerRankingInfoSignal.Dispatch(RankingType.PvpPoints);
		}

		private void OnFindEnemyClicked()
		{
			GetOldPvpOpponentSignal.Dispatch();
		}

		private void OnGetOwnPlayerRankingInfoConfirm(GetOwnPlayerRankingInfoConfirmVO vo, CommandStatusEnum responseStatus)
		{
			// The response status is not checked here, but the view skips a null PlayerInfo, so a
			// reply without player info leaves the shown info as it was.
			View.SetPlayerInfo(vo.PlayerInfo);
		}

		private void OnStartMatchmakingConfirm(GetOldPvpOpponentConfirmVO vo, CommandStatusEnum responseStatus)
		{
			switch (responseStatus)
			{
				case CommandStatusEnum.Success:
					Close();
					// A non-null opponent means one is already available, so the waiting dialog is
					// skipped. Otherwise the estimated wait is copied into the VO that the
					// looking-for-opponent dialog receives.
					if (vo.PvpOpponentInfo != null)
					{
						OpenEnemyFoundDialogSignal.Dispatch(vo.PvpOpponentInfo);
					}
					else
					{
						Debug.LogFormat("Matchmaking started, enemy will be found in {0} seconds", vo.EstimatedWaitingDuration);
						OpenLookingForOpponentDialogSignal.Dispatch(new OpenLookingForOpponentDialogVO {EstimatedWaitingDuration = vo.EstimatedWaitingDuration});
					}
					break;
				default:
					// On failure nothing closes, so the player can press Find enemy again.
					ggLog.GGLog.LogError("Error starting matchmaking: " + responseStatus, ggLog.LogMessageType.UserInterface);
					break;
			}
		}
	}
}
