/*
 * Opens the looking-for-opponent dialog in the foreground, copying only the estimated waiting
 * duration from Params. The enemy-found mediator sends a VO of this Params type after a successful
 * find-opponent reply.
 */
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.view.mediators.vos;
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.view.signals.ui.vos;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.basemanagement.matchmaking.controller.commands.ui
{
	public class OpenLookingForOpponentDialogCommand : Command
	{
		[Inject]
		public OpenDialogSignal OpenDialogSignal { get; set; }
		[Inject]
		public OpenLookingForOpponentDialogVO Params { get; set; }

		public override void Execute ()
		{
			OpenDialogSignal.Dispatch(new OpenDialogVO(
				new ScreenIdentifier("LookingForOpponentDialog", "Default"),
				new LookingForOpponentDialogVO
				{
					EstimatedWaitingDuration = Params.EstimatedWaitingDuration
				}), DialogPriority.ForceForeground);
		}
	}
}
