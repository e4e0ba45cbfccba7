/*
 * Teaching IDs that code refers to by name, numbered 1 through 35 with no gaps.
 */
using com.elroria.actionRTS.navigation.model.param;
using com.elroria.actionRTS.teachings.model;

namespace com.elroria.actionRTS.teachings.controller.utils
{
    public enum HardCodedTeachingIDs
    {
        /// <summary>
        /// Every value is set explicitly, so reordering members leaves each ID unchanged.
        /// </summary>
        MissionLog = 1,
        IncreaseUnitLevelCap = 2,
        StealthTowers = 3,
        AirStrike = 4,
        HeavyTankBuilding = 5,
        /// <summary>
        /// The _2 to _4 suffixes mark further teachings for the same building, on consecutive IDs 6
        /// to 8.
        /// </summary>
        HeavyTankBuilding_2 = 6,
        HeavyTankBuilding_3 = 7,
        HeavyTankBuilding_4 = 8,
        HeavyTank = 9,
        OldStandardHelicopterBuilding = 10,
        OldStandardHelicopterBuilding_2 = 11,
        OldStandardHelicopterBuilding_3 = 12,
        OldStandardHelicopterBuilding_4 = 13,
        OldHelicopter = 14,
        AntiAirTower = 15,
        ResourceStorageFull = 16,
        Antagonist = 17,
        PvpDefense = 18,
        PvpMatchmakingButton = 19,
        PvpMatchmakingIntro = 20,
        QuestLogOpening = 21,
        FirstSoloMission = 22,
        RateMe = 23,
        TowerRanges = 24,
        FirstPvpBattle = 25,
        /// <summary>
        /// Damage prediction teachings come in air and ground pairs for stages 4, 5, 7, 8 and 10,
        /// with air on the even ID, e.g. 26 and 27 for stage 4.
        /// </summary>
        AirDamagePrediction_Stage4 = 26,
        GroundDamagePrediction_Stage4 = 27,
        AirDamagePrediction_Stage5 = 28,
        GroundDamagePrediction_Stage5 = 29,
        AirDamagePrediction_Stage7 = 30,
        GroundDamagePrediction_Stage7 = 31,
        AirDamagePrediction_Stage8 = 32,
        GroundDamagePrediction_Stage8 = 33,
        AirDamagePrediction_Stage10 = 34,
        GroundDamagePrediction_Stage10 = 35,
    }
}
