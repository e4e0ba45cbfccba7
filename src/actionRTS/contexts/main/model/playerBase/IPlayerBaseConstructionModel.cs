/*
 * Construction progress of a base building: its state, its building time and its finishing time.
 */
using com.elroria.actionRTS.contexts.main.enums;

namespace com.elroria.actionRTS.contexts.main.model.playerBase
{
	public interface IPlayerBaseConstructionModel
	{
		PlayerBaseConstructionState State { get; }

		float BuildingTime { get; }

		float FinishingTimeInFuture { get; }
	}
}
