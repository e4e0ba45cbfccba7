/*
 * Resolves asset names from integer ids, with an overload that also takes a variations count.
 */
namespace com.elroria.actionRTS.contexts.main.controller.services {
    public interface IAssetInfoService {
        string GetAssetName(int id);
        string GetAssetName(int id, int variations);
    }
}
