using com.elroria.gameEntity.vos.balancing.items;

namespace com.elroria.actionRTS.entities.commons.services
{
    /// <summary>
    /// Looks up balancing item nodes by id.
    /// </summary>
    public interface IItemNodeProvider
    {
        IItemNodeVO GetItemVO(int id);
    }
}
