/*
 * Drives the waiting dialog shown while the server searches for a PvP opponent. On register it
 * ties the view's Cancel event to a cancel request and listens for both the opponent-found signal
 * and the cancel confirmation. On remove it unhooks the same three handlers. Whichever reply
 * arrives first closes the dialog and opens the next one: the enemy-found dialog or the
 * matchmaking dialog again. After that, the isClosing flag makes the other reply do nothing.
 */
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.controller.signals.network;
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.controller.signals.network.vos;
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.view.signals.network;
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.view.signals.ui;
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.view.views;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.ui.view.mediators;

namespace com.elroria.actionRTS.contexts.basemanagement.matchmaking.view.mediators
{
	public class LookingForOpponentDialogMediator : DialogMediator<LookingForOpponentDialogView, vos.LookingForOpponentDialogVO>
	{
		/// <summary>
		/// Set in Close before the base close runs, so any signal handled after a close has begun
		/// returns early instead of closing again and opening a second follow-up dialog.
		/// </summary>
		private bool isClosing;

		[Inject]
		public CancelFindPvpOpponentConfirmSignal CancelFindPvpOpponentConfirmSignal { get; set; }

		[Inject]
		public CancelFindPvpOpponentSignal CancelFindPvpOpponentSignal { get; set; }

		[Inject]
		public OpenEnemyFoundDialogSignal OpenEnemyFoundDialogSignal { get; set; }

		[Inject]
		public OpenMatchmakingDialogSignal OpenMatchmakingDialogSignal { get; set; }

		[Inject]
		public PvpOpponentInfoReceivedSignal PvpOpponentInfoReceivedSignal { get; set; }

		protected override void Close()
		{
			isClosing = true;
			base.Close();
		}

		protected override void OnDialogRegister()
		{
			View.Cancel += OnCancel;
			PvpOpponentInfoReceivedSignal.AddListener(OnEnemyFound);
			CancelFindPvpOpponentConfirmSignal.AddListener(OnCancelMatchmakingConfirm);
		}

		protected override void OnDialogRemove()
		{
			View.Cancel -= OnCancel;
			PvpOpponentInfoReceivedSignal.RemoveListener(OnEnemyFound);
			CancelFindPvpOpponentConfirmSignal.RemoveListener(OnCancelMatchmakingConfirm);
		}

		protected override void OnPropertiesUpdate(vos.LookingForOpponentDialogVO properties)
		{
			// Hands the server's estimate to the view, which counts it down by one each second.
			View.Init(properties.EstimatedWaitingDuration);
		}

		private void OnCancel()
		{
			// Only sends the cancel request; the dialog stays open until
			// OnCancelMatchmakingConfirm sees a success.
			CancelFindPvpOpponentSignal.Dispatch();
		}

		private void OnCancelMatchmakingConfirm(Extensions.External.DallaBex.messageHandling.controller.commands.@base.vos.EmptyConfirmVo vo, CommandStatusEnum responseStatus)
		{
			if (isClosing)
			{
				return;
			}

			// On success the dialog closes first and then reopens the matchmaking dialog. On any
			// other status the error is logged and this dialog stays up, still waiting for an
			// opponent.
			switch (responseStatus)
			{
				case CommandStatusEnum.Success:
					Close();
					OpenMatchmakingDialogSignal.Dispatch();
					break;
				default:
					ggLog.GGLog.LogError("Failed to cancel matchmaking: " + responseStatus, ggLog.LogMessageType.UserInterface);
					break;
			}
		}

		private void OnEnemyFound(PvpOpponentInfoReceivedVO vo)
		{
			if (isClosing)
			{
				return;
			}

			ggLog.GGLog.Log("Found battle: " + vo, ggLog.LogMessageType.UserInterface);
			// The waiting dialog is closed and its guard set before the enemy-found dialog is
			// opened with the same opponent info.
			Close();

			OpenEnemyFoundDialogSignal.Dispatch(vo);
		}
	}
}
