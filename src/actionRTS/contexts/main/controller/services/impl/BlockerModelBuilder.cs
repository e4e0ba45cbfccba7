/*
 * Builds a BlockerModel from the balancing entry found by id. It copies height, fixed height
 * level, shot blocking, type, grid size and prefab variations onto a model with a zero server key.
 * A missing entry is logged under the Balancing category and yields null, so callers must check
 * the result.
 */
using System;
using System.Reflection;
using com.elroria.actionRTS.balancing.gen;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.contexts.gameplay.model.map.impl;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.gameEntity.model;
using com.elroria.ggLog;

namespace com.elroria.actionRTS.contexts.main.controller.services.impl
{
    public static class BlockerModelBuilder
    {
        public static BlockerModel CreateModel(int id, BalancingModel balancingModel)
        {
            IBlockerItemNodeVO iBlockerItemNodeVO = balancingModel.GetItemVO<IBlockerItemNodeVO>(id);

            if (iBlockerItemNodeVO == null)
            {
                // DeclaringType.Name resolves to this class's name, so the log reads like
                // "BlockerModelBuilder : BalancingID 7 not found".
                GGLog.LogError(MethodInfo.GetCurrentMethod().DeclaringType.Name + " : BalancingID " + id + " not found", LogMessageType.Balancing);
                return null;
            }

            // Blockers built here are always indestructible, whatever the balancing data holds;
            // the type string is mapped to an enum by BalancingNamesConverter.
            var blockerModel = new BlockerModel(new ServerEntityKey(0, 0, 0))
            {
                Height = iBlockerItemNodeVO.Height,
                FixedHeightLevel = iBlockerItemNodeVO.FixedHeightLevel,
                IsDestructible = false,
                BlocksShots = iBlockerItemNodeVO.BlocksShots,
                Type = BalancingNamesConverter.GetBlockerTypeForString(iBlockerItemNodeVO.Type),
                Size = new GridSize
                {
                    Rows = iBlockerItemNodeVO.Rows,
                    Columns = iBlockerItemNodeVO.Columns
                },
                PrefabVariations = iBlockerItemNodeVO.Variations
            };

            return blockerModel;
        }
    }
}
