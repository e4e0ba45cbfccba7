/*
 * User actions a navigation step can wait for; Nothing is 0, the default.
 */
namespace com.elroria.actionRTS.navigation.enums
{
	public enum NavigationUserInteractionType
	{
		Nothing,
		TapButton,
		CloseDialog,
		SpawnUnit,
		SelectUnitDestination,
		MoveUnit,
		SelectEnemyTarget,
		SelectSlot,
		SelectSupportToolTarget,
		ExecuteSupportToolTarget
	}
}
