/*
 * Result of starting a saga map battle; OK is 0, so a default value reads as OK.
 */
namespace com.elroria.actionRTS.contexts.sagamap.enums
{
	public enum StartBattleResult
	{
		OK,
		Disconnected,
		NoUnitsFromRequiredType,
		UnitsUnderRepair,
		AllAvailableUnitsDead,
		InternalError,
		/// <summary>Same value as OK.</summary>
		Success = OK
	}
}
