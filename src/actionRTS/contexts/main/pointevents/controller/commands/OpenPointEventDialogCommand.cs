/*
 * Opens the point-event dialog for PointEventId. It looks up that event, copies the service's
 * shared objective into a VO, and for every running event splits its rewards into point-threshold
 * and rank lists, keyed by type id. The dialog is forced into the foreground with the requested
 * event's type preselected.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.pointevents.controller.services.api;
using com.elroria.actionRTS.contexts.main.pointevents.controller.signals;
using com.elroria.actionRTS.contexts.main.pointevents.models.api;
using com.elroria.actionRTS.contexts.main.pointevents.view.mediators.vos;
using com.elroria.actionRTS.localization.vos;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;
using strange.extensions.command.impl;
using com.elroria.actionRTS.contexts.main.alliances.controller.services;
using com.elroria.actionRTS.contexts.main.pointevents.models.impl;
using com.elroria.ggLog;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;

namespace com.elroria.actionRTS.contexts.main.pointevents.controller.commands
{
	/// <summary>
	/// Opens the dialog that shows the point event information.
	/// </summary>
	public class OpenPointEventDialogCommand : Command
	{
		[Inject]
		public OpenDialogSignal OpenDialogSignal { get; set; }

		[Inject]
		public int PointEventId { get; set; }

		[Inject]
		public IPointEventService PointEventService { get; set; }

		[Inject]
		public IShowMeService ShowMeService { get; set; }

		[Inject]
		public IAllianceService AllianceService { get; set; }


		public override void Execute()
		{
			IPointEventModel currentPointEventModel = PointEventService.GetPointEvent(PointEventId);

			if (currentPointEventModel == null)
			{
				// Without a matching event, only a warning is logged and no dialog is opened.
				GGLog.LogWarning("No point event running with id " + PointEventId + ", can't open dialog.", LogMessageType.GameLogic);
				return;
			}

			// If the service has no objective, these stay as empty defaults and the dialog still
			// opens.
			PointEventObjectiveVO objective = new PointEventObjectiveVO();
			TextLocalizeVO description = new TextLocalizeVO();

			if (PointEventService.Objective != null)
			{
				objective.ConditionType = PointEventService.Objective.ConditionType;
				objective.RewardedPoints = PointEventService.Objective.RewardedPoints;
				objective.TargetId = PointEventService.Objective.TargetId;
				// HasShowMe is decided by ShowMeService from the objective's condition type and
				// target id.
				objective.HasShowMe = ShowMeService.HasShowMe(PointEventService.Objective.ConditionType, PointEventService.Objective.TargetId);

				description = PointEventService.Objective.Description;
			}

			Dictionary<int, PointEventTypeVO> events = new Dictionary<int, PointEventTypeVO>();
			List<IPointEventModel> eventList = PointEventService.GetPointEvents();
			for (int i = 0; i < eventList.Count; i++)
			{
				IPointEventModel eventModel = eventList[i];
				if (eventModel == null) continue;
				PointEventTypeVO tempVO = new PointEventTypeVO();
				List<PointEventRewardVO> pointEventRewardVOs = new List<PointEventRewardVO>();
				List<PointEventRewardVO> rankRewardVOs = new List<PointEventRewardVO>();
				if (eventModel.Rewards != null)
				{
					for (int k = 0; k < eventModel.Rewards.Count; k++)
					{
						PointEventRewardVO rewardVO = eventModel.Rewards[k];
						// A positive RequiredPoints marks a threshold reward. Rank rewards built
						// by PointEventResponseCommand set only RequiredRank, so they take the
						// else branch.
						if (rewardVO.RequiredPoints > 0)
						{
							pointEventRewardVOs.Add(rewardVO);
						}
						else
						{
							// Inserting at index 0 reverses the order received. Rank rewards
							// arriving as rank1, rank2, rank3 end up as rank3, rank2, rank1.
							rankRewardVOs.Insert(0, rewardVO);
						}
					}
				}
				tempVO.FinishTime = eventModel.FinishTime;
				tempVO.PointEventTypeId = eventModel.TypeId;
				tempVO.EarnedMightPoints = eventModel.PlayerPoints;
				tempVO.PointRewards = pointEventRewardVOs;
				tempVO.RankRewards = rankRewardVOs;
				// Dictionary.Add throws if two events in the list share a type id, so each type id
				// is expected only once.
				events.Add(eventModel.TypeId, tempVO);
			}

			PointEventDialogPropertiesVO dialogProperties = new PointEventDialogPropertiesVO
			{
				Description = description,
				Objective = objective,
				IsInAlliance = AllianceService.IsThereAnyAlliance(),
				SelectedPointEventTypeId = currentPointEventModel.TypeId,
				Events = events
			};

			// ForceForeground is used here, while the event-stream and reward dialogs use Enqueue.
			OpenDialogSignal.Dispatch(new OpenDialogVO(new ScreenIdentifier("PointEventDialog", "Default"), dialogProperties), DialogPriority.ForceForeground);
		}
	}
}
