/*
 * Reports the free slots where an item type could be placed from storage. Of the slots suitable
 * for the given balancing id, only those with no item at their position are returned, by tile id.
 * The response is always marked Success, with an empty list when nothing is free.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.defense.controller.signals;
using com.elroria.actionRTS.contexts.defense.vos;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.model;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.defense.controller.commands.logic
{
	public class GetAvailableSlotsForStorageCommand : Command
	{
		[Inject]
		public GetAvailableSlotsForStorageConfirmSignal ConfirmSignal { get; set;}

		/// <summary>
		/// This is the int payload of GetAvailableSlotsForStorageSignal, injected by type.
		/// </summary>
		[Inject]
		public int BalancingId { get; set; }

		[Inject]
		public IDefenseService DefenseService { get; set; }

		public override void Execute ()
		{
			GetAvailableSlotsForStorageConfirmVO response = new GetAvailableSlotsForStorageConfirmVO () {
				BalancingId = BalancingId,
				AvailableTiles = new List<ServerEntityKey>(),
				Status = CommandStatusEnum.Success
			};

			List<ITileModel> suitableSlots = DefenseService.GetSuitableSlotsFromCurrentLayout (BalancingId);
			int len = suitableSlots.Count;
			for (int i = 0; i < len; i++)
			{
				ITileModel slot = suitableSlots [i];
				// Occupied slots are skipped. For example, three suitable slots with an item
				// standing on one of them give two tile ids.
				if (DefenseService.GetItemFromCurrentLayout (slot.Position) != null)
				{
					continue;
				}
				response.AvailableTiles.Add (slot.ModelUniqueId);
			}

			ConfirmSignal.Dispatch (response);
		}
	}
}
