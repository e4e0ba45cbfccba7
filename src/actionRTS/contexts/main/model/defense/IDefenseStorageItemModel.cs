/*
 * Read-only view of one defense storage item: its balancing id, level, asset name, type, status,
 * and available and total amounts.
 */
using com.elroria.actionRTS.contexts.main.enums;

namespace com.elroria.actionRTS.contexts.main.model.defense
{
	public interface IDefenseStorageItemModel
	{
		string AssetName { get; }
		int AvailableAmount { get; }
		int BalancingId { get; }
		int Level { get; }
		DefenseStorageItemStatus Status { get; }
		int TotalAmount { get; }
		DefenseStorageItemType Type { get; }
	}
}
