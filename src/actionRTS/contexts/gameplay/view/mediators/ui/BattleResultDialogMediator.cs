/*
 * Runs the battle result dialog. Each properties update fills the view and starts its show
 * sequence, and the view reports the battle type when the sequence is done. PvP replays then show
 * watch-again and leave buttons. Any other battle type closes this dialog and opens the battle
 * detail dialog with the same properties VO, which is why both mediators share
 * BattleDetailDialogPropertiesVO.
 */
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.gameplay.view.mediators.ui.vos;
using com.elroria.actionRTS.contexts.gameplay.view.signals;
using com.elroria.actionRTS.contexts.gameplay.view.views.ui.impl;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.view.mediators;
using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.contexts.gameplay.view.mediators.ui
{
	public class BattleResultDialogMediator : DialogMediator<BattleResultDialogView, BattleDetailDialogPropertiesVO>
	{
		[Inject] public RestartBattleSignal RestartBattleSignal { get; set; }

		[Inject] public ExitBattleReplaySignal ExitBattleReplaySignal { get; set; }

		protected override void OnDialogRegister()
		{
		}

		protected override void OnDialogRemove()
		{
		}

		protected override void OnPropertiesUpdate(BattleDetailDialogPropertiesVO properties)
		{
			View.SetProperties(properties);
			// OnFinish is handed to the view as the completion callback, so the branch on battle
			// type happens only after the show sequence ends.
			View.Show(OnFinish);
		}

		private void OnFinish(BattleType battleType)
		{
			switch (battleType)
			{
				case BattleType.PvpReplay:
					View.ShowReplayButtons(OnReplayWatchAgain, OnReplayLeave);
					break;
				default:
					// This dialog is closed before the detail dialog is requested, and the request
					// reuses PreviousScreenProperties unchanged.
					Close();
					OpenDialogSignal.Dispatch
					(
						new OpenDialogVO
						(
							new ScreenIdentifier("BattleDetailDialog", "Default"),
							PreviousScreenProperties
						),
						DialogPriority.ForceForeground
					);
					break;
			}
		}

		private void OnReplayLeave()
		{
			// Leaving a replay dispatches the exit signal without closing this dialog here.
			ExitBattleReplaySignal.Dispatch();
		}

		private void OnReplayWatchAgain()
		{
			// The result dialog closes before the restart is dispatched, so it is gone when the
			// replayed battle starts again.
			Close();
			RestartBattleSignal.Dispatch();
		}
	}
}
