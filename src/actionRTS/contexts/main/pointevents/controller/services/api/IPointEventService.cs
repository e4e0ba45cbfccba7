/*
 * Service contract for point events. It keeps point event models that can be added, looked up by
 * event id or by type id, counted, listed and removed. It also updates points by event id and maps
 * an event id to a ranking type. Separately, it holds a settable current objective, builds
 * objectives from condition ids, collects received reward bundles, and resolves ranking brackets
 * by id.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.pointevents.models.api;
using com.elroria.actionRTS.contexts.main.pointevents.models.impl;
using com.elroria.actionRTS.contexts.main.pointevents.view.mediators.vos;
using com.elroria.actionRTS.contexts.main.rankings.enums;
using com.elroria.actionRTS.contexts.main.rankings.vos;

// ReSharper disable InconsistentNaming
namespace com.elroria.actionRTS.contexts.main.pointevents.controller.services.api
{
	public interface IPointEventService
	{
		PointEventObjective Objective { get; set; }
		void AddPointEvent(IPointEventModel pointEvent);
		void RemoveReceivedPointEventRewards();
		void AddReceivedPointEventRewards(ReceivedPointEventRewardsVO rewards);

		List<ReceivedPointEventRewardsVO> GetReceivedPointEventRewards();

		PointEventObjective CreateObjective(int conditionId);
		RankingBracketVO GetBracket(int bracketId);

		IPointEventModel GetPointEvent(int eventId);

		List<IPointEventModel> GetPointEvents();

		int GetPointEventsCount();

		IPointEventModel GetPointEventByType(int eventTypeId);

		bool RemovePointEvent(IPointEventModel pointEvent);

		void UpdatePoints(int eventId, long points);
		RankingType GetRankingTypeByEventId(int eventId);
	}
}
