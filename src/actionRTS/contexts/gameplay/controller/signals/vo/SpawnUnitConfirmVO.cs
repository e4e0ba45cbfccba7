/*
 * Payload of SpawnUnitConfirmSignal as public fields. All of them start at their defaults, for
 * example a null SpawnedUnit and a cost of zero.
 */
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.gameplay.model.map;

namespace com.elroria.actionRTS.contexts.gameplay.controller.signals.vo
{
	public class SpawnUnitConfirmVO
	{
		public long UnitSpawnCost;

		public SpawnUnitStatus SpawnStatus;

		public IUnitModel SpawnedUnit;

		public bool IsSpawnedForHardCurrency;

		public int RemainingAllowedUnitsToSpawn;
	}
}
