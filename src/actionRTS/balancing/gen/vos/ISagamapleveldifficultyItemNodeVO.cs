using com.elroria.gameEntity.vos.balancing.items;
using System;
using System.Collections.Generic;

namespace com.elroria.actionRTS.balancing.gen.vos
{
    /// <summary>
    /// One difficulty of a saga map level: the map it plays on and its rewards.
    /// </summary>
    public interface ISagamapleveldifficultyItemNodeVO : IItemNodeVO
    {
        List<IRewardItemNodeVO> Rewards { get; }

        Int32 MapId { get; set; }

        String Type { get; set; }
    }
}
