/*
 * Opens the matchmaking dialog in the foreground with an empty properties VO, so the command takes
 * no input. The enemy-found mediator raises OpenMatchmakingDialogSignal after a confirmed cancel
 * of the opponent search.
 */
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.view.mediators.vos;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.basemanagement.matchmaking.controller.commands.ui
{
	public class OpenMatchmakingDialogCommand : Command
	{
		[Inject]
		public OpenDialogSignal OpenDialogSignal { get; set; }

		public override void Execute()
		{
			OpenDialogSignal.Dispatch(new OpenDialogVO(
				new ScreenIdentifier("MatchmakingDialog", "Default"),
				new MatchmakingDialogPropertiesVO()), DialogPriority.ForceForeground);
		}
	}
}
