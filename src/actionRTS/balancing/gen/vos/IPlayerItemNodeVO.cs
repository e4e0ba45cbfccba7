/*
 * Balancing player node whose only member of its own is a read-only list of rewards.
 */
using com.elroria.gameEntity.vos.balancing.items;
using System.Collections.Generic;

namespace com.elroria.actionRTS.balancing.gen.vos
{
    public interface IPlayerItemNodeVO : IItemNodeVO
    {
        List<IRewardItemNodeVO> Rewards { get; }  
    }
}
