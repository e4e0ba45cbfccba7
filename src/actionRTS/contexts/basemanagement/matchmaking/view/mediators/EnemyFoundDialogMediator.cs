/*
 * Drives the enemy-found dialog: the view's start-battle and restart events become signals, and
 * the confirm signals decide what comes next. Starting sends the view's battle id and unit cap to
 * the server. On success the data is forwarded as StartPvpBattleVO, and the dialog closes only
 * when StartPvpBattleConfirmSignal fires. Restarting resends the find-opponent signal. A
 * successful reply swaps this dialog for the looking-for-opponent dialog, while missing resources
 * open the missing-resources dialog. A confirmed cancel closes the dialog and reopens matchmaking.
 */
using com.elroria.actionRTS.commons.ui.signals;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.controller.signals.logic;
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.controller.signals.network;
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.controller.signals.network.vos;
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.view.mediators.vos;
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.view.signals.logic;
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.view.signals.network;
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.view.signals.network.vos;
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.view.signals.ui;
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.view.signals.ui.vos;
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.view.signals.vos;
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.view.views;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.contexts.sagamap.view.signals;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.view.mediators;
using com.elroria.actionRTS.ui.vos;
using com.elroria.externalLogging.vos;
using com.elroria.ggLog;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base.vos;
using UnityEngine;
using UnityEngine.Events;

namespace com.elroria.actionRTS.contexts.basemanagement.matchmaking.view.mediators
{
	public class EnemyFoundDialogMediator
		: DialogMediator<EnemyFoundDialogView, EnemyFoundDialogPropertiesVO>
	{
		[Inject]
		public CancelFindPvpOpponentConfirmSignal CancelFindPvpOpponentConfirmSignal { get; set; }
		[Inject]
		public FindPvpOpponentConfirmSignal FindPvpOpponentConfirmSignal { get; set; }
		[Inject]
		public FindPvpOpponentSignal FindPvpOpponentSignal { get; set; }
		[Inject]
		public OpenArmyManagementDialogSignal OpenArmyManagementDialogSignal { get; set; }
		[Inject]
		public OpenLookingForOpponentDialogSignal OpenLookingForOpponentDialogSignal { get; set; }
		[Inject]
		public OpenMatchmakingDialogSignal OpenMatchmakingDialogSignal { get; set; }
		[Inject]
		public ServerStartPvpBattleSignal ServerStartPvpBattleSignal { get; set; }
		[Inject]
		public ServerStartPvpBattleConfirmSignal ServerStartPvpBattleConfirmSignal { get; set; }
		[Inject]
		public StartPvpBattleConfirmSignal StartPvpBattleConfirmSignal { get; set; }
		[Inject]
		public StartPvpBattleSignal StartPvpBattleSignal { get; set; }
		[Inject]
		public OpenUnitManagementDialogSignal OpenUnitManagementDialogSignal { get; set; }
		[Inject]
		public UpdateUnitInfoForDialogSignal UpdateUnitInfoForDialogSignal { get; set; }

		/// <summary>
		/// Every handler attached here is detached in OnDialogRemove. Keep the two lists in step,
		/// or a closed dialog would still react to later confirm signals.
		/// </summary>
		protected override void OnDialogRegister()
		{
			View.StartBattle += OnStartBattle;
			View.RestartMatchmaking += OnRestartMatchmaking;
			FindPvpOpponentConfirmSignal.AddListener(OnFindPvpOpponentConfirm);
			ServerStartPvpBattleConfirmSignal.AddListener(OnServerStartPvpBattleConfirm);
			StartPvpBattleConfirmSignal.AddListener(OnStartPvpBattleConfirm);
			CancelFindPvpOpponentConfirmSignal.AddListener(OnCancelFindPvpOpponentConfirm);
		}

		protected override void OnDialogRemove()
		{
			View.StartBattle -= OnStartBattle;
			View.RestartMatchmaking -= OnRestartMatchmaking;
			FindPvpOpponentConfirmSignal.RemoveListener(OnFindPvpOpponentConfirm);
			ServerStartPvpBattleConfirmSignal.RemoveListener(OnServerStartPvpBattleConfirm);
			StartPvpBattleConfirmSignal.RemoveListener(OnStartPvpBattleConfirm);
			CancelFindPvpOpponentConfirmSignal.RemoveListener(OnCancelFindPvpOpponentConfirm);
		}

		/// <summary>
		/// Asks for fresh unit info each time the dialog is restored, so changes made while another
		/// dialog was on top can be shown.
		/// </summary>
		protected override void OnDialogRestored()
		{
			UpdateUnitInfoForDialogSignal.Dispatch();
		}

		/// <summary>
		/// Hands OnUnitInfoClicked to the view as the callback that opens unit management for a
		/// given unit id.
		/// </summary>
		protected override void OnPropertiesUpdate(EnemyFoundDialogPropertiesVO properties)
		{
			View.SetProperties(properties, OnUnitInfoClicked);
		}

		private void OnCancelFindPvpOpponentConfirm(EmptyConfirmVo vo, CommandStatusEnum responseStatus)
		{
			// Only Success is handled: the dialog closes, then the matchmaking dialog opens. Any
			// other status is ignored and the dialog stays open.
			switch (responseStatus)
			{
				case CommandStatusEnum.Success:
					Close();
					OpenMatchmakingDialogSignal.Dispatch();
					break;
			}
		}

		private void OnFindPvpOpponentConfirm(FindPvpOpponentConfirmVo vo, CommandStatusEnum responseStatus)
		{
			switch (responseStatus)
			{
				case CommandStatusEnum.Success:
					Close();
					OpenLookingForOpponentDialogSignal.Dispatch(new OpenLookingForOpponentDialogVO
					{
						EstimatedWaitingDuration = vo.EstimatedWaitingDuration
					});
					break;
				case CommandStatusEnum.NotEnoughResources:
					// Picks the first cost that is not sufficient and whose resource id equals the
					// fixed id checked here. If none matches, the dialog gets a MissingSteelAmount
					// of 0.
					CostInfoPropertiesVO missingResourceCost = vo.Costs.Find((CostInfoPropertiesVO cost) => !cost.IsSufficient
						&& cost.ResourceId == 101000003);
					// open the missing resource dialog
					OpenDialogSignal.Dispatch(new OpenDialogVO(
						new ScreenIdentifier("MissingResourcesDialog", "Default"),
						new MissingResourcesDialogPropertiesVO
						{
							MissingSteelAmount = missingResourceCost != null ? missingResourceCost.MissingAmount : 0L,
							OnTapBuyForHardCurrency = (CommandStatusEnum cmdStatus) =>
							{
								// The search is sent again only when the purchase reports Success.
								if (cmdStatus == CommandStatusEnum.Success)
								{
									FindPvpOpponentSignal.Dispatch();
								}
							}
						}), DialogPriority.ForceForeground);
					break;
				// Any other status only logs an error, and the dialog stays open.
				default:
					GGLog.LogError("Error FindPvpOpponent: " + responseStatus, LogMessageType.UserInterface);
					break;
			}
		}

		private void OnUnitInfoClicked(int unitId)
		{
			OpenUnitManagementDialogSignal.Dispatch(unitId);
		}

		/// <summary>
		/// Used as the yes button's action in the no-available-units dialog.
		/// </summary>
		private void OnGoToArmyManagement()
		{
			OpenArmyManagementDialogSignal.Dispatch();
		}

		/// <summary>
		/// Sends the find-opponent request again; its outcome arrives through
		/// OnFindPvpOpponentConfirm.
		/// </summary>
		private void OnRestartMatchmaking()
		{
			FindPvpOpponentSignal.Dispatch();
		}

		private void OnServerStartPvpBattleConfirm(ServerStartPvpBattleConfirmVo vo, CommandStatusEnum requestStatus)
		{
			switch (requestStatus)
			{
				case CommandStatusEnum.Success:
					// The dialog stays open here; it closes in OnStartPvpBattleConfirm once the
					// battle start is confirmed.
					StartPvpBattleSignal.Dispatch(new StartPvpBattleVO
					{
						DefenseMapXmlId = vo.DefenseMapXmlId,
						BuildingMappings = vo.BuildingMappings,
						BattleId = vo.BattleId,
						AllowedUnitAmount = vo.AllowedUnitAmount
					});
					break;
				case CommandStatusEnum.NoUnitsAvailableForBattle:
					// Asks whether to go to army management. The yes button opens it through
					// OnGoToArmyManagement, and the no button has no action.
					OpenDialogSignal.Dispatch(new OpenDialogVO(
						new ScreenIdentifier("ConfirmationDialog", "Default"),
						new ConfirmationDialogPropertiesVO("noAvailableUnits_dialog_title",
							"noAvailableUnits_dialog_text",
						new System.Collections.Generic.List<ConfirmationButtonVO>
						{
							new ConfirmationButtonVO("generic_button_no", true, null),
							new ConfirmationButtonVO("generic_button_yes", false, OnGoToArmyManagement)
						})), DialogPriority.ForceForeground);
					break;
				default:
					// Any other status is sent to the external log with the status, battle id, map
					// id and unit cap from the VO.
					var extLog = new ExtLogVO("7000",
						"7001", "Start PvP Battle failed!");
					string stackTrace = "Status: " + requestStatus;
					stackTrace += "BattleId: " + vo.BattleId + " |";
					stackTrace += "MapId: " + vo.DefenseMapXmlId + " |";
					stackTrace += "Allowed Units: " + vo.AllowedUnitAmount;
					extLog.LogData.AddField("stackTrace", stackTrace);
					GGLog.LogToSplunk(extLog);
					break;
			}
		}

		private void OnStartBattle()
		{
			// The battle id and unit cap are read from the view.
			// ServerStartPvpBattleServerCommand, whose Params has this type, copies the cap
			// unchanged into its confirm VO.
			ServerStartPvpBattleSignal.Dispatch(new ServerStartPvpBattleVO
			{
				BattleId = View.BattleId,
				AllowedUnitAmount = View.AllowedUnitAmount
			});
		}

		/// <summary>
		/// Closes the dialog as the last step of the start-battle path.
		/// </summary>
		private void OnStartPvpBattleConfirm()
		{
			Close();
		}
	}
}
