/*
 * Holds the achievement identifiers as constants and hands out the full set as a list. The
 * constants also serve as switch labels when achievement models are built.
 */
using System.Collections.Generic;

namespace com.elroria.actionRTS.contexts.main.achievements {
    public static class AchievementId {
        public const string ReachCommanderLevel10 = "<ACHIEVEMENT_ID_REACH_COMMANDER_LEVEL_10>";
        public const string Store20000SteelAtOneTime = "<ACHIEVEMENT_ID_STORE_20000_STEEL>";
        public const string Store10000FuelAtOneTime = "<ACHIEVEMENT_ID_STORE_10000_FUEL>";
        public const string Reach1KBraveryPoints = "<ACHIEVEMENT_ID_REACH_1K_BRAVERY_POINTS>";
        public const string DefeatStage15InTheCampaign = "<ACHIEVEMENT_ID_DEFEAT_STAGE_15>";

        /// <summary>
        /// Builds a new list on every call, so a caller can remove entries from it, as the
        /// locked-id filtering does, without affecting later calls.
        /// </summary>
        public static List<string> GetAchievementIds() {
            return new List<string>() {
                ReachCommanderLevel10,
                Store20000SteelAtOneTime,
                Store10000FuelAtOneTime,
                Reach1KBraveryPoints,
                DefeatStage15InTheCampaign
            };
        }
    }
}
