/*
 * Records, per package id, whether that package was seen.
 */
namespace com.elroria.actionRTS.dao
{
	public interface IPlayerStorageDAO
	{
		bool GetPackageWasSeen (int id);
		void SetPackageWasSeen(int id, bool seen);
	}
}
