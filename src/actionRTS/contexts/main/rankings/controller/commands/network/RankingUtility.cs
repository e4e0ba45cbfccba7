/*
 * Translates a client RankingType into the score property id and the network highscore type that
 * the ranking commands and the dialog command use. Both methods know the same four types. Any
 * other value logs a GameLogic warning and returns a fallback.
 */
using com.elroria.actionRTS.contexts.main.rankings.enums;
using com.elroria.ggLog;
using Gen.Com.Elroria.Rts.Highscores;

namespace com.elroria.actionRTS.contexts.main.rankings.controller.commands.network
{
    public static class RankingUtility
    {
        /// <summary>
        /// PvP points use one property id, while all three point-event types share another. Callers
        /// store the result as ScorePropertyId.
        /// </summary>
        public static int GetScorePropertyId(RankingType rankingType)
        {
            switch (rankingType)
            {
                case RankingType.PvpPoints:
                    return 101000006;
                case RankingType.DailyMightPoints:
                case RankingType.WeeklyMightPoints:
                case RankingType.AlliancePointEvent:
                    return 101000010;
            }

            GGLog.LogWarning("Unknown ranking type: " + rankingType, LogMessageType.GameLogic);
            // Unknown types yield 0 as the property id.
            return 0;
        }

        public static DataHighscoresNetwork.DataHighscoresType RankingTypeToHighscoreType(RankingType rankingType)
        {
            switch (rankingType)
            {
                case RankingType.PvpPoints:
                    return DataHighscoresNetwork.DataHighscoresType.PvpPoints;
                case RankingType.DailyMightPoints:
                    return DataHighscoresNetwork.DataHighscoresType.DailyPointEvent;
                case RankingType.WeeklyMightPoints:
                    return DataHighscoresNetwork.DataHighscoresType.WeeklyPointEvent;
                case RankingType.AlliancePointEvent:
                    return DataHighscoresNetwork.DataHighscoresType.AlliancePointEvent;
            }

            GGLog.LogWarning("Unknown ranking type to show highscore for: " + rankingType, LogMessageType.GameLogic);
            // Unknown types fall back to the PvP points highscore, so a request still goes out,
            // but for the PvP list.
            return DataHighscoresNetwork.DataHighscoresType.PvpPoints;
        }
    }
}
