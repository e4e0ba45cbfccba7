/*
 * Gathers what the ranking dialog needs for the injected ranking type and opens it with
 * ForceForeground priority. First it picks an entity id: the alliance's id for alliance point
 * events, otherwise the own player's id, aborting when no own player exists. Then it builds the
 * selectable rankings: one per level bracket for PvP points, or a single entry for the running
 * point event. It aborts with a warning when nothing can be built. The dialog receives the id, the
 * score property id and that list.
 */
using System.Collections.Generic;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses.Highscore;
using Gen.Com.Elroria.Rts.Commands.Requests.Highscore;
using Gen.Com.Elroria.Rts.Highscores;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.pointevents.controller.services.api;
using com.elroria.actionRTS.contexts.main.rankings.controller.signals.vos;
using com.elroria.actionRTS.contexts.main.rankings.enums;
using com.elroria.actionRTS.contexts.main.rankings.services;
using com.elroria.actionRTS.contexts.main.rankings.vos;
using com.elroria.actionRTS.entities;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;
using com.elroria.actionRTS.contexts.main.rankings.controller.commands.network;
using com.elroria.actionRTS.contexts.main.rankings.view.mediators.vos;
using com.elroria.ggLog;
using strange.extensions.command.impl;
using strange.framework.api;

namespace com.elroria.actionRTS.contexts.main.rankings.controller.commands.ui
{
    public class OpenRankingDialogCommand : Command
    {
        [Inject]
        public IGameEntityService GameEntityService { get; set; }

        [Inject]
        public OpenDialogSignal OpenDialogSignal { get; set; }

        [Inject]
        public IRankingsService RankingsService { get; set; }

        [Inject]
        public RankingType RankingType { get; set; }


        [Inject]
        public IPointEventService PointEventService { get; set; }

        public override void Execute()
        {
            // Stays -1 when no alliance is found, so for alliance events the dialog still opens
            // without a matching entity id.
            var playerId = -1;

            // For alliance point events the id is the alliance's entity id rather than a player's,
            // and a missing alliance does not stop the dialog.
            if (RankingType == RankingType.AlliancePointEvent)
            {
                var alliance = GameEntityService.GetAlliance();
                if (alliance != null)
                {
                    playerId = alliance.GameEntityToken.EntityId;
                }
            }
            else
            {
                var ownPlayer = GameEntityService.GetOwnPlayer();
                if (ownPlayer != null)
                {
                    playerId = ownPlayer.GameEntityToken.EntityId;
                }
                else
                {
                    // Without an own player, no non-alliance ranking dialog is opened.
                    GGLog.LogWarning("No own player entity found, won't open ranking dialog.", LogMessageType.UserInterface);
                    return;
                }
            }

            var availableRankings = new List<RankingVO>();

            // A type with no case here leaves the list empty, yet the dialog still opens.
            switch (RankingType)
            {
                case RankingType.PvpPoints:
                    // Every bracket the service exposes becomes its own entry, whatever its
                    // bracket type, in the service's order.
                    var brackets = RankingsService.AvailableBrackets;
                    // No brackets means nothing to select, so the dialog is not opened.
                    if (brackets.Count == 0)
                    {
                        GGLog.LogWarning("No level brackets available, won't open ranking dialog.", LogMessageType.UserInterface);
                        return;
                    }

                    for (var i = 0; i < brackets.Count; i++)
                    {
                        var bracket = brackets[i];
                        availableRankings.Add(new RankingVO() { Type = RankingType, Bracket = bracket });
                    }
                    break;
                case RankingType.DailyMightPoints:
                    // Point-event rankings need the event to be running. Its player bracket id and
                    // FinishTime supply the entry's bracket and reset time.
                    var dailyMightPointEvent = PointEventService.GetPointEventByType(130000001);
                    if (dailyMightPointEvent == null)
                    {
                        GGLog.LogWarning("No daily point event running, won't open ranking dialog.", LogMessageType.UserInterface);
                        return;
                    }

                    var dailyBracket = PointEventService.GetBracket(dailyMightPointEvent.PlayerBracketId);
                    availableRankings.Add(new RankingVO() { Type = RankingType, Bracket = dailyBracket, ResetTime = dailyMightPointEvent.FinishTime });
                    break;
                case RankingType.WeeklyMightPoints:
                    var weeklyMightPointEvent = PointEventService.GetPointEventByType(130000002);
                    if (weeklyMightPointEvent == null)
                    {
                        GGLog.LogWarning("No weekly point event running, won't open ranking dialog.", LogMessageType.UserInterface);
                        return;
                    }

                    var weeklyBracket = PointEventService.GetBracket(weeklyMightPointEvent.PlayerBracketId);
                    availableRankings.Add(new RankingVO() { Type = RankingType, Bracket = weeklyBracket, ResetTime = weeklyMightPointEvent.FinishTime });
                    break;
                case RankingType.AlliancePointEvent:
                    var alliancePointEvent = PointEventService.GetPointEventByType(130000003);
                    if (alliancePointEvent == null)
                    {
                        GGLog.LogWarning("No alliance point event running, won't open ranking dialog.", LogMessageType.UserInterface);
                        return;
                    }

                    var allianceBracket = PointEventService.GetBracket(alliancePointEvent.PlayerBracketId);
                    availableRankings.Add(new RankingVO() { Type = RankingType, Bracket = allianceBracket, ResetTime = alliancePointEvent.FinishTime });
                    break;
            }

            // Uses the same mapping as the network commands; an unknown type gives 0 and logs a
            // warning.
            var scorePropertyId = RankingUtility.GetScorePropertyId(RankingType);

            // For the four handled types, the list passed here holds at least one entry, since
            // each empty case returned earlier.
            OpenDialogSignal.Dispatch(
                new OpenDialogVO(
                    new ScreenIdentifier("RankingDialog", "Default"),
                    new RankingDialogPropertiesVO()
                    {
                        PlayerId = playerId,
                        ScorePropertyId = scorePropertyId,
                        AvailableRankings = availableRankings
                    }
                ), DialogPriority.ForceForeground);
        }
    }
}
