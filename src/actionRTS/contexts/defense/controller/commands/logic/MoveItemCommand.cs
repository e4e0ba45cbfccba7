/*
 * Moves a defense item to a target given either as a slot key or as another item's key, swapping
 * with any occupant when each item fits the other's slot. The target is resolved into a slot and
 * its occupant, and the move is rejected with InvalidItemId, InvalidPlaceId or CannotSwap when a
 * check fails. Otherwise the service moves the item, and the reply lists the changed items
 * together with the refreshed layout.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.defense.controller.signals;
using com.elroria.actionRTS.contexts.defense.vos;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.utils;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.defense.controller.commands.logic
{
	public class MoveItemCommand : Command
	{
		[Inject]
		public MoveItemConfirmSignal ConfirmSignal { get; set; }

		[Inject]
		public MoveItemVO Params { get; set; }

		[Inject]
		public IDefenseService DefenseService { get; set; }

		public override void Execute ()
		{
			IVisualComponent itemToMove = DefenseService.GetItemFromCurrentLayout (Params.ItemToMove);
			if (itemToMove == null)
			{
				ConfirmSignal.Dispatch (new MoveItemConfirmVO() {
					Status = CommandStatusEnum.Failed,
					Error = MoveItemConfirmVO.ErrorType.InvalidItemId
				});
				return;
			}

			// PlaceToMove is looked up both as a slot key and as an item key, and which lookup
			// succeeds decides the branch below.
			ITileModel destinationSlot = DefenseService.GetSlotFromCurrentLayout (Params.PlaceToMove);
			IVisualComponent destinationItem = DefenseService.GetItemFromCurrentLayout (Params.PlaceToMove);
			if (destinationSlot == null)
			{
				// If the id matches neither a slot nor an item, destinationSlot stays null and the
				// move is refused below.
				if (destinationItem != null)
				{
					// When the target is given as an item, the destination is the slot at that
					// item's position.
					destinationSlot = DefenseService.GetSlotFromCurrentLayout (destinationItem.Position);
					if (destinationSlot == null)
					{
						ConfirmSignal.Dispatch (new MoveItemConfirmVO() {
							Status = CommandStatusEnum.Failed,
							Error = MoveItemConfirmVO.ErrorType.InvalidPlaceId
						});
						return;
					}
				}
			}
			else if (destinationItem == null)
			{
				// When the target is given as a slot, the item already on it is picked up, so
				// dropping onto an occupied slot becomes a swap.
				destinationItem = DefenseService.GetItemFromCurrentLayout (destinationSlot.Position);
			}

			// The destination must exist and accept the moving item's type.
			if (destinationSlot == null || !DefenseService.SlotAllowsItem (destinationSlot, itemToMove.BalancingId))
			{
				ConfirmSignal.Dispatch (new MoveItemConfirmVO() {
					Status = CommandStatusEnum.Failed,
					Error = MoveItemConfirmVO.ErrorType.InvalidPlaceId
				});
				return;
			}

			if (destinationItem != null)
			{
				ITileModel tileItemToMove = DefenseService.GetSlotFromCurrentLayout (itemToMove.Position);
				// A swap also needs the reverse fit: the occupant must be allowed in the moving
				// item's current slot, otherwise the whole move fails with CannotSwap.
				if (tileItemToMove == null || !DefenseService.SlotAllowsItem (tileItemToMove, destinationItem.BalancingId))
				{
					ConfirmSignal.Dispatch (new MoveItemConfirmVO() {
						Status = CommandStatusEnum.Failed,
						Error = MoveItemConfirmVO.ErrorType.CannotSwap
					});
					return;
				}
			}

			// The moving item comes first in this list, followed by the displaced occupant if
			// there is one.
			List<IVisualComponent> changedItems = new List<IVisualComponent>();

			changedItems.Add (itemToMove);

			if (destinationItem != null)
			{
				changedItems.Add (destinationItem);
			}

			// Only the moving item and the target position are passed to the service, while the
			// reply reports both items as changed.
			DefenseService.MoveItemOnCurrentLayout (itemToMove, destinationSlot.Position);

			ConfirmSignal.Dispatch (new MoveItemConfirmVO () {
				Status = CommandStatusEnum.Success,
				ChangedItems = changedItems,
				Error = MoveItemConfirmVO.ErrorType.None,
				MapModel = DefenseService.GetCurrentLayout()
			});
		}
	}
}
