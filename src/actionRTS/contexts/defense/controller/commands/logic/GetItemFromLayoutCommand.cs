/*
 * Resolves a server key to an item on the current defense layout and returns it on the confirm
 * signal. A key with no matching item produces a Failed response carrying InvalidItemId and no
 * item.
 */
using com.elroria.actionRTS.contexts.defense.controller.signals;
using com.elroria.actionRTS.contexts.defense.vos;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.model;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.defense.controller.commands.logic
{
	public class GetItemFromLayoutCommand : Command
	{
		[Inject]
		public GetItemFromLayoutConfirmSignal ConfirmSignal { get; set;}

		[Inject]
		public ServerEntityKey DefenseItemId { get; set;}

		[Inject]
		public IDefenseService DefenseService { get; set; }

		public override void Execute ()
		{
			IVisualComponent item = DefenseService.GetItemFromCurrentLayout (DefenseItemId);
			// Returning after the failure dispatch makes sure exactly one reply is sent for each
			// request.
			if (item == null)
			{
				ConfirmSignal.Dispatch (new GetItemFromLayoutConfirmVO (){
					Status = CommandStatusEnum.Failed,
					Error = GetItemFromLayoutConfirmVO.ErrorType.InvalidItemId
				});
				return;
			}

			// Success responses carry the live item returned by the service, as-is.
			GetItemFromLayoutConfirmVO response = new GetItemFromLayoutConfirmVO () {
				SelectedItem = item,
				Status = CommandStatusEnum.Success
			};

			ConfirmSignal.Dispatch (response);
		}
	}
}
