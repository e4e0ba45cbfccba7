/*
 * Read-only state of one base slot: its id and type, whether it is unlocked, its unlock
 * requirements, and the building it holds.
 */
using com.elroria.actionRTS.balancing.gen.enums;

namespace com.elroria.actionRTS.contexts.main.model.playerBase
{
	public interface IPlayerBaseSlotModel
	{
		int SlotID { get; }

		SlotType Type { get; }

		bool Unlocked { get; }

		bool CanUnlock { get; }

		int RequiredLevelToUnlock { get; }

		bool UserHasRequiredLevel { get; }

		IPlayerBaseBuildingModel Building { get; }
	}
}
