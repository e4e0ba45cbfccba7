/*
 * Collects the point events that are still running into EventInfoVOs sorted by finish time. It
 * then queues the EventStreamDialog with them, behind dialogs that are already waiting.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.pointevents.controller.services.api;
using com.elroria.actionRTS.contexts.main.pointevents.view.mediators.vos;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;
using strange.extensions.command.impl;
using com.elroria.actionRTS.contexts.main.pointevents.models.api;
using UnityEngine;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;

namespace com.elroria.actionRTS.contexts.main.pointevents.controller.commands
{
	/// <summary>
	/// Opens the EventStreamDialog
	/// </summary>
	public class OpenEventStreamDialogCommand : Command
	{
		[Inject]
		public OpenDialogSignal OpenDialogSignal { get; set; }

		[Inject]
		public IPointEventService EventService { get; set; }


		public override void Execute()
		{
			EventStreamDialogPropertiesVO dialogProperties = new EventStreamDialogPropertiesVO();
			List<IPointEventModel> eventList = EventService.GetPointEvents();

			for (int i = 0; i < eventList.Count; i++)
			{
				IPointEventModel eventModel = eventList[i];
				if (eventModel == null) continue;
				// A negative remaining time means the event has ended. For example, FinishTime 500
				// with realtimeSinceStartup 520 gives -20, and the event is skipped.
				float remainingTime = eventModel.FinishTime - Time.realtimeSinceStartup;
				if (remainingTime < 0) continue;

				// The cast drops the fraction, so 812.9 becomes 812 and the sort below works on
				// whole seconds.
				EventInfoVO eventInfo = new EventInfoVO { TypeId = eventModel.TypeId, EventId = eventModel.Id, FinishTime = (int)eventModel.FinishTime };
				dialogProperties.EventInfoViewList.Add(eventInfo);
			}
			// Sorting is skipped for zero or one entry. Otherwise the order is ascending, so the
			// event that ends soonest comes first.
			if (dialogProperties.EventInfoViewList.Count > 1)
			{
				dialogProperties.EventInfoViewList.Sort(delegate (EventInfoVO x, EventInfoVO y)
				{
					return x.FinishTime.CompareTo(y.FinishTime);
				});
			}
			OpenDialogSignal.Dispatch(new OpenDialogVO(new ScreenIdentifier("EventStreamDialog", "Default"), dialogProperties), DialogPriority.Enqueue);
		}
	}
}
