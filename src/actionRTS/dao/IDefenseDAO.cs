/*
 * Remembers last-seen defense amounts, both overall and per storage item balancing id, and can
 * reset the per-item values.
 */
namespace com.elroria.actionRTS.dao
{
	public interface IDefenseDAO
	{
		int GetLastSeenAmount();
		int GetLastSeenStorageItemAmount(int balancingId);
		void ResetLastSeenStorageItems();
		void SetLastSeenStorageItemAmount(int balancingId, int amount);
	}
}
