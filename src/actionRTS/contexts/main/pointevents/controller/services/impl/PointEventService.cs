/*
 * Keeps the client-side state of point events: the active event models keyed by type id, a cache
 * of brackets built from balancing data, and a list of rewards waiting to be shown. Callers add
 * and remove events here, and the icon mediator drops them when their countdown ends. Network
 * commands write new point totals into the stored models. Objectives and brackets are derived on
 * demand from balancing nodes, with bracket level limits copied from the rankings service. Event
 * ids map to ranking types through a fixed switch.
 */
using com.elroria.actionRTS.balancing.gen;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.pointevents.models.api;
using com.elroria.actionRTS.contexts.main.pointevents.models.impl;
using com.elroria.actionRTS.contexts.main.pointevents.view.mediators.vos;
using com.elroria.actionRTS.contexts.main.rankings.enums;
using com.elroria.actionRTS.contexts.main.rankings.services;
using com.elroria.actionRTS.contexts.main.rankings.vos;
using com.elroria.gameEntity.model;
using com.elroria.ggLog;
using System.Collections.Generic;

namespace com.elroria.actionRTS.contexts.main.pointevents.controller.services.impl
{

    public class PointEventService : api.IPointEventService
    {
        /// <summary>
        /// Cache of brackets by point-event bracket id; a lookup that finds no balancing node also
        /// stores null here, so the warning is logged only once per id.
        /// </summary>
        private readonly Dictionary<int, RankingBracketVO> pointEventBrackets = new Dictionary<int, RankingBracketVO>();
        /// <summary>
        /// Keyed by TypeId, so at most one event per type is held; GetPointEvent searches by Id
        /// instead and does not use this key.
        /// </summary>
        private readonly Dictionary<int, IPointEventModel> pointEvents = new Dictionary<int, IPointEventModel>();
        /// <summary>
        /// Returned by reference from GetReceivedPointEventRewards, so callers see later additions
        /// and the Clear in RemoveReceivedPointEventRewards.
        /// </summary>
        private readonly List<ReceivedPointEventRewardsVO> _receivedPointEventRewards = new List<ReceivedPointEventRewardsVO>();

        [Inject]
        public BalancingModel BalancingModel { get; set; }

        [Inject]
        public IConditionService ConditionService { get; set; }

        [Inject]
        public IRankingsService RankingsService { get; set; }

        public void AddPointEvent(IPointEventModel pointEvent)
        {
            // Indexer assignment replaces any event already stored under the same type id instead
            // of throwing on a duplicate.
            pointEvents[pointEvent.TypeId] = pointEvent;
        }

        public PointEventObjective Objective { get; set; }

        public void AddReceivedPointEventRewards(ReceivedPointEventRewardsVO rewards)
        {
            _receivedPointEventRewards.Add(rewards);
        }

        public List<ReceivedPointEventRewardsVO> GetReceivedPointEventRewards()
        {
            // Returns the live list, not a copy; changing it changes the service state.
            return _receivedPointEventRewards;
        }

        public void RemoveReceivedPointEventRewards()
        {
            _receivedPointEventRewards.Clear();
        }

        /// <summary>
        /// Builds a fresh objective from the balancing condition node, or returns null when no node
        /// exists for the id; it does not set the Objective property.
        /// </summary>
        public PointEventObjective CreateObjective(int conditionId)
        {
            IPointeventconditionItemNodeVO node;
            if ((node = GetConditionNode(conditionId)) == null)
            {
                return null;
            }

            // The node stores its condition type as a string, converted here to the enum used by
            // the objective and by the show-me flow.
            ConditionType conditionType = BalancingNamesConverter.GetConditionTypeForString(node.Type);
            var objective = new PointEventObjective
            {
                ConditionType = conditionType,
                TargetId = node.TargetId,
                RewardedPoints = 1,
                Description = ConditionService.GetObjectiveDescription("event_pointEvent_objective_{0}",
                    conditionType, node.Name, node.TargetId, node.AmountPerEventPoint)
            };
            return objective;
        }

        public RankingBracketVO GetBracket(int bracketId)
        {
            // A cached null counts as a hit, so once an id has missed it keeps returning null
            // without querying balancing again.
            if (!pointEventBrackets.TryGetValue(bracketId, out RankingBracketVO bracket))
            {
                IPointeventbracketItemNodeVO pointeventbracketNode = BalancingModel.GetItemVO<IPointeventbracketItemNodeVO>(bracketId);
                if (pointeventbracketNode != null)
                {
                    // Name and id come from the point-event bracket node, while the level range,
                    // highscore count and type come from the linked level bracket in the rankings
                    // service.
                    RankingBracketVO levelBracket = RankingsService.GetBracket(pointeventbracketNode.LevelBracketId);
                    bracket = new RankingBracketVO
                    {
                        Id = pointeventbracketNode.Id,
                        Name = pointeventbracketNode.Name,
                        MinPlayerLevel = levelBracket.MinPlayerLevel,
                        MaxPlayerLevel = levelBracket.MaxPlayerLevel,
                        MaxHighscoreCount = levelBracket.MaxHighscoreCount,
                        Type = levelBracket.Type
                    };
                }
                else
                {
                    GGLog.LogWarning("No point event bracket found with id " + bracketId, LogMessageType.GameLogic);
                }
                pointEventBrackets[bracketId] = bracket;
            }
            return bracket;
        }

        public IPointEventModel GetPointEvent(int eventId)
        {
            // Linear search over a snapshot of the dictionary values, matching the instance Id
            // rather than the TypeId key; it returns the first match or null.
            List<IPointEventModel> eventModels = GetPointEvents();
            for (int i = 0; i < eventModels.Count; i++)
            {
                IPointEventModel eventModel = eventModels[i];
                if (eventModel.Id == eventId)
                {
                    return eventModel;
                }
            }
            return null;
        }

        public List<IPointEventModel> GetPointEvents()
        {
            // A new list is made on each call, so callers can iterate it while events are added or
            // removed.
            return new List<IPointEventModel>(pointEvents.Values);
        }

        public int GetPointEventsCount()
        {
            return pointEvents.Count;
        }
        
        public IPointEventModel GetPointEventByType(int eventTypeId)
        {
            IPointEventModel model = null;
            // TryGetValue leaves model null when the type is not stored.
            pointEvents.TryGetValue(eventTypeId, out model);
            return model;
        }

        public bool RemovePointEvent(IPointEventModel pointEvent)
        {
            // Removes whatever event is stored under this model's type id, even if it is a
            // different instance, and returns false when none is stored.
            return pointEvents.Remove(pointEvent.TypeId);
        }

        public void UpdatePoints(int eventId, long points)
        {
            IPointEventModel eventModel = GetPointEvent(eventId);
            if (eventModel != null)
            {
                eventModel.PlayerPoints = points;
            }
        }

        public RankingType GetRankingTypeByEventId(int eventId)
        {
            // Only these three event ids map to a ranking; any other id, including a type id that
            // is not listed, yields RankingType.None.
            switch (eventId)
            {
                case 130000001:
                    return RankingType.DailyMightPoints;
                case 130000002:
                    return RankingType.WeeklyMightPoints;
                case 130000003:
                    return RankingType.AlliancePointEvent;
                default:
                    return RankingType.None;
            }
        }

        private IPointeventconditionItemNodeVO GetConditionNode(int conditionId)
        {
            return BalancingModel.GetItemVO<IPointeventconditionItemNodeVO>(conditionId);
        }
    }
}
