/*
 * Objects a navigation action can point at: battle units, points and towers, saga map stages, base
 * management slots and buildings, dialogs, panels, and teaching spawn and destination points. None
 * is 0 and the default. Values follow declaration order, so adding a member anywhere but the end
 * renumbers the later ones, which matters wherever numeric values are stored or configured.
 */
namespace com.elroria.actionRTS.navigation.enums
{
	public enum NavigationActionTargetObjectType
	{
		None,
		Unit,
		ResourcesPanel,
		VictoryDialog,
		TutorialPanel,
		HelpDialog,
		UnitPanel,
		UnitSpawnPoint,
		UnitDestinationPoint,
		SpawnedUnitAndDestinationPoint,
		SpawnedUnitAndTargetTower,
		TargetTower,
		SagaMapStage,
		SagaMapStageDialog,
		BaseManagementSlot,
		BaseManagementQuestDialog,
		BaseManagementBuilding,
		MainUI,
		ArmyManagementDialog,
		BuildingSelectionDialog,
		ConstructionConfirmationDialog,
		ContextMenu,
		QuestsDialog,
		QuestCompletedDialog,
		PlayerLevelUpDialog,
		SupportToolsPanel,
		SupportToolTargetPoint,
		SecondUnitDestinationPoint,
		TargetHeavyTower,
		TargetHQ,
		TargetBossTower,
		ConstructionBusyDialog,
		AirStrikeCenterCell,
		DefenseBuilding,
		TeachingAirTowerSpawnPoint1,
		TeachingAirTowerSpawnPoint2,
		TeachingAirTowerDestinationPoint,
		TeachingHeavyTankSpawnPoint1,
		TeachingHeavyTankSpawnPoint2,
		TeachingHeavyTankDestinationPoint		
	}
}
