using com.elroria.gameEntity.vos.balancing.items;
using System;
using System.Collections.Generic;

namespace com.elroria.actionRTS.balancing.gen.vos
{
    /// <summary>
    /// A quest with its preconditions, objectives and rewards. QuestType is a string.
    /// </summary>
    public interface IQuestItemNodeVO : IItemNodeVO
    {
        List<IPreconditionItemNodeVO> Preconditions { get; }

        List<IObjectiveItemNodeVO> Objectives { get; }

        List<IRewardItemNodeVO> Rewards { get; }

        String QuestType { get; set; }

        Boolean IsHidden { get; set; }

        Boolean IsLooping { get; set; }

        Boolean CanBeRecommended { get; set; }

        Int32 Priority { get; set; }
    }
}
