/*
 * Outcome of a base building construction or upgrade request; Success is 0, the default value.
 */
namespace com.elroria.actionRTS.contexts.main.vos
{
	public enum BaseBuildingConstructionUpgradeStatus
	{
		Success,
		HasOngoingConstruction,
		InvalidParameters,
		PlayerLevelTooLow,
		NotEnoughHardCurrency,
		NotEnoughResources,
		UnknownError,
		MaxBuildingCountReached
	}
}
