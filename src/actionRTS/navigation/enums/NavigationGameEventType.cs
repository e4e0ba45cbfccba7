/*
 * Game events a navigation step can wait for, from a unit reaching its destination to no dialog
 * being left open.
 */
namespace com.elroria.actionRTS.navigation.enums
{
	public enum NavigationGameEventType
	{
		UnitReachDestinationPoint,
		EnemyTargetDestroyed,
		VictoryDialogShown,
		BuildingSelectionDialogShown,
		SecondShotFired,
        QuestDialogShown,
        PlayerLevelUpDialogShown,
		NoDialogLeftOpen
	}
}
