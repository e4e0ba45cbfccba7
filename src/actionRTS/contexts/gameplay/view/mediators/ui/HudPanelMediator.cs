/*
 * Drives the battle HUD panel. Property updates set the stars, battle type, difficulty and the
 * retreat, speed and replay controls. Collect events and winning sync confirmations each add one
 * star. Listeners are attached in OnPanelRegister and detached in OnPanelRemove, and the view gets
 * the retreat and exit-replay callbacks when the panel registers. Retreating goes through a
 * confirmation dialog whose yes button alone runs OnRetreatConfirm, which cancels pending visual
 * actions and any unit move before dispatching the retreat.
 */
using com.elroria.actionRTS.commons;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.gameplay.controller.signals;
using com.elroria.actionRTS.contexts.gameplay.controller.signals.vo;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.contexts.gameplay.view.managers;
using com.elroria.actionRTS.contexts.gameplay.view.mediators.ui.vos;
using com.elroria.actionRTS.contexts.gameplay.view.signals;
using com.elroria.actionRTS.contexts.gameplay.view.views.ui.impl;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.view.mediators;
using com.elroria.actionRTS.ui.vos;
using System.Collections.Generic;
using UnityEngine.Events;

namespace com.elroria.actionRTS.contexts.gameplay.view.mediators.ui
{
	public class HudPanelMediator : PanelMediator<HudPanelView, HudPanelPropertiesVO>
	{
		[Inject]
		public RetreatFromBattleSignal RetreatFromBattleSignal
		{
			get;
			set;
		}

		[Inject]
		public BattleSyncConfirmSignal BattleSyncConfirmSignal
		{
			get;
			set;
		}

		[Inject]
		public ExitBattleReplaySignal ExitBattleReplaySignal
		{
			get;
			set;
		}

		[Inject]
		public CancelMoveUnitSignal CancelMoveUnitSignal
		{
			get;
			set;
		}

		protected override void OnPanelRegister()
		{
			// The visual event manager may be absent, so the collect hook is added only when an
			// instance exists, and removal repeats the same check.
			if (MonoSingleton<VisualEventManager>.Instance != null)
			{
				MonoSingleton<VisualEventManager>.Instance.OnCollect += new System.Action<ServerEntityKey, ServerEntityKey, GridIndex>(OnCollect);
			}
			BattleSyncConfirmSignal.AddListener(new System.Action<BattleSyncConfirmVo, CommandStatusEnum>(OnBattleSyncConfirm));
			// The view calls back into OnRetreat and OnExitReplay through these two callbacks.
			View.Init(OnRetreat, OnExitReplay);
		}

		protected override void OnPanelRemove()
		{
			if (MonoSingleton<VisualEventManager>.Instance != null)
			{
				MonoSingleton<VisualEventManager>.Instance.OnCollect -= new System.Action<ServerEntityKey, ServerEntityKey, GridIndex>(OnCollect);
			}
			BattleSyncConfirmSignal.RemoveListener(new System.Action<BattleSyncConfirmVo, CommandStatusEnum>(OnBattleSyncConfirm));
		}

		protected override void OnPropertiesUpdate(HudPanelPropertiesVO newScreenProperties)
		{
			View.SetCollectedStars(newScreenProperties.NumberOfStarsCollected);
			View.SetTypeAndDifficulty(newScreenProperties.Type, newScreenProperties.Difficulty);
			View.ShowRetreatButton(!newScreenProperties.HideRetreatButton, newScreenProperties.Type);
			View.SetSpeedButtonEnabled(!newScreenProperties.HideSpeedButton);
			// Attacker name and level are set only for PvP replays, and the replay container is
			// shown only for that type and hidden for every other one.
			bool flag = newScreenProperties.Type == BattleType.PvpReplay;
			if (flag)
			{
				View.SetAttackerInfo(newScreenProperties.AttackerName, newScreenProperties.AttackerLevel);
			}
			View.SetReplayContainerEnabled(flag);
		}

		/// <summary>
		/// Each collect event adds exactly one star, and the unit, collectible and tile arguments
		/// are not used.
		/// </summary>
		private void OnCollect(ServerEntityKey unitID, ServerEntityKey collectibleID, GridIndex tile)
		{
			View.AddCollectedStar();
		}

		private void OnBattleSyncConfirm(BattleSyncConfirmVo confirmVo, CommandStatusEnum commandStatus)
		{
			// Only a PlayerWon state adds the victory star, and the command status is not read.
			if (confirmVo.BattleState == BattleState.PlayerWon)
			{
				View.AddVictoryStar();
			}
		}

		private void OnRetreat()
		{
			string titleKey = "retreat_dialog_title";
			string textKey = "retreat_dialog_text";
			// The no button carries a null callback, so the yes button is the only path to
			// OnRetreatConfirm.
			ConfirmationDialogPropertiesVO properties = new ConfirmationDialogPropertiesVO(titleKey, textKey, new List<ConfirmationButtonVO>
			{
				new ConfirmationButtonVO("generic_button_no", true, null),
				new ConfirmationButtonVO("generic_button_yes", false, new System.Action(OnRetreatConfirm))
			});
			string screenId = "ConfirmationDialog";
			string tabIdentifier = "QuitApp";
			OpenDialogVO popupSettings = new OpenDialogVO(new ScreenIdentifier(screenId, tabIdentifier), properties);
			OpenDialogSignal.Dispatch(popupSettings, DialogPriority.ForceForeground);
		}

		private void OnExitReplay()
		{
			ExitBattleReplaySignal.Dispatch();
		}

		private void OnRetreatConfirm()
		{
			// Listeners hear the cancel first, and then any running move animation is stopped. If
			// one was cancelled, its destination and the last selected unit go out on
			// CancelMoveUnitSignal, and only after that is the retreat dispatched.
			MonoSingleton<VisualEventManager>.Instance.OnWillCancelActions.Invoke();
			GridIndex moveDestination;
			if (MonoSingleton<AnimationManager>.Instance.TryCancelUnitMoveAnimations(out moveDestination, MonoSingleton<CameraManager>.Instance.IsActionCameraOff))
			{
				CancelMoveUnitSignal.Dispatch(MonoSingleton<MapManager>.Instance.LastSelectedUnitId, moveDestination);
			}
			RetreatFromBattleSignal.Dispatch();
		}
	}
}
