/*
 * Game events that can trigger a teaching; ITeachingsService.GameEventTriggered takes one of these
 * values.
 */
namespace com.elroria.actionRTS.teachings.enums
{
    public enum TeachingGameEvent
    {
        SceneLoaded,
        UnitMaxLevelCapReached,
        SpawnedUnit,
        UsedSupportTool,
        ConstructionSlotBusyDialogDisplayed,
        /// <summary>
        /// The busy dialog has separate displayed and closed events, so each moment can trigger its
        /// own teaching.
        /// </summary>
        ConstructionSlotBusyDialogClosed,
        CollectResourceFullStorage,
        QuestCompleteDialogClosed,
        DialogOpened,
        QuestDialogOpened,
        NavigationFinished,
        TutorialFinished,
        FirstSoloMissionPanel,
        QuestLogDialogPanel,
        AirDamagePrediction,
        GroundDamagePrediction,
    }
}
