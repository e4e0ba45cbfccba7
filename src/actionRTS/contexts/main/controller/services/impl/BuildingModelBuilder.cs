/*
 * Turns a building-level balancing id into a BuildingModel. CreateModel resolves the level entry
 * and then its parent building entry. It gathers both entries' buffs and the level's rewards into
 * an Inventory through CreateBuildingInventory, then reads health, support points, XP, combat
 * stats and production rates out of that inventory by fixed property ids. InitDestructibleModel is
 * public and takes any DestructibleModelBase, so it can fill other destructible models from an
 * inventory. A missing level or building entry is logged and makes CreateModel return null.
 */
using System;
using System.Reflection;

using com.elroria.actionRTS.balancing.gen;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.contexts.gameplay.model.map.impl;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.gameEntity.model;
using com.elroria.gameEntity.model.items;
using com.elroria.ggLog;
using com.elroria.gameEntity.vos.balancing.items;
using com.elroria.actionRTS.contexts.gameplay.model.map.commons;

namespace com.elroria.actionRTS.contexts.main.controller.services.impl
{
    public static class BuildingModelBuilder
    {
        public static BuildingModel CreateModel(int balancingId, BalancingModel balancingModel)
        {
            // The id names a building level, not a building; the building entry is reached through
            // the level's BuildingId.
            IBuildinglevelItemNodeVO buildinglevelVO = balancingModel.GetItemVO<IBuildinglevelItemNodeVO>(balancingId);

            if (buildinglevelVO == null)
            {
                GGLog.LogError(MethodInfo.GetCurrentMethod().DeclaringType.Name + " : BalancingID " + balancingId + " not found", LogMessageType.Balancing);
                return null;
            }

            var buildingVO = balancingModel.GetItemVO<IBuildingItemNodeVO>(buildinglevelVO.BuildingId);

            if (buildingVO == null)
            {
                GGLog.LogError(MethodInfo.GetCurrentMethod().DeclaringType.Name + " : BalancingID " + buildinglevelVO.BuildingId + " not found", LogMessageType.Balancing);
                return null;
            }

            // The inventory is built before the model so that every later stat read sees the
            // merged building and level values.
            var inventory = CreateBuildingInventory(balancingModel, buildingVO, buildinglevelVO);

            var buildingModel = new BuildingModel(new ServerEntityKey(0, 0, 0), balancingId);
            buildingModel.BuildingPlacementType = BalancingNamesConverter.GetBuildingTypeForString(buildingVO.Type);
            buildingModel.Level = buildinglevelVO.Level;
            buildingModel.UnlockUnitId = buildingVO.UnlockUnitId;
            buildingModel.MaxCount = buildingVO.MaxCount;
            buildingModel.IsHidden = buildingVO.Stealth;
            buildingModel.IsStealth = buildingVO.Stealth;
            buildingModel.IsIgnoringShadowing = buildingVO.IgnoresShadowing;
            // This is an exact, case-sensitive match on the building name; any other spelling
            // yields false.
            buildingModel.IsHeadQuarter = buildingVO.Name == "headquarter";

            InitDestructibleModel(buildingModel, inventory);


            // When the building has no target type, the model keeps whatever TargetType it was
            // created with.
            if (buildingVO.TargetType != null)
            {
                buildingModel.TargetType = BalancingNamesConverter.GetUnitTypeForString(buildingVO.TargetType);
            }

            // Property 101003007 gates all four combat values, so a building without it keeps the
            // model's starting damage, angle and ranges.
            if (inventory.HasItem(101003007))
            {
                buildingModel.DamagePower = inventory.GetIntValue(101003007);
                buildingModel.ShootingAngle = inventory.GetIntValue(101003005);
                buildingModel.MinShootingRange = inventory.GetIntValue(101003003);
                buildingModel.MaxShootingRange = inventory.GetIntValue(101003004);
            }

            // UnlockUnitLevel is only copied when an unlock unit is set, that is, when the id is
            // nonzero.
            if (buildingVO.UnlockUnitId != 0)
            {
                buildingModel.UnlockUnitId = buildingVO.UnlockUnitId;
                buildingModel.UnlockUnitLevel = buildinglevelVO.UnlockUnitLevelId;
            }
            
            // Production rates are only assigned when their property is in the inventory;
            // otherwise they are left untouched.
            if(inventory.HasItem(101001002))
            {
                buildingModel.SteelProductionRate = inventory.GetIntValue(101001002);
            }

            if(inventory.HasItem(101001001))
            {
                buildingModel.FuelProductionRate = inventory.GetIntValue(101001001);
            }

            buildingModel.Size = new GridSize
            {
                Rows = buildingVO.Rows,
                Columns = buildingVO.Columns
            };

            return buildingModel;
        }

        /// <summary>
        /// Adds one InventoryItem per entry and writes its value, in three passes: building buffs
        /// from last to first, level buffs from last to first, then level rewards from first to
        /// last. Values are written in that order, so a property repeated across entries is written
        /// last by the final pass that holds it. For example, building buffs [A=5, A=7] write 7 and
        /// then 5, and a level buff A=9 is written after both.
        /// </summary>
        public static Inventory CreateBuildingInventory(BalancingModel balancingModel, IBuildingItemNodeVO buildingVO, IBuildinglevelItemNodeVO buildingLevelVO)
        {
            Inventory inventory = new Inventory(balancingModel);

            for (int i = buildingVO.Buffs.Count - 1; i > -1; i--)
            {
                IBuffNodeVO buff = buildingVO.Buffs[i];
                IPropertyItemNodeVO iPropertyItemNodeVO = balancingModel.GetPropertyItemVOById(buff.PropertyID);
                inventory.AddItem(new InventoryItem(iPropertyItemNodeVO));
                inventory.SetValue(iPropertyItemNodeVO.Id, buff.Value, false);
            }

            int bLength = buildingLevelVO.Buffs.Count;

            for (int j = bLength - 1; j > -1; j--)
            {
                IBuffNodeVO buffVO = buildingLevelVO.Buffs[j];
                IPropertyItemNodeVO iPropertyItemNodeVO = balancingModel.GetPropertyItemVOById(buffVO.PropertyID);
                inventory.AddItem(new InventoryItem(iPropertyItemNodeVO));
                inventory.SetValue(iPropertyItemNodeVO.Id, buffVO.Value, false);
            }

            int rLength = buildingLevelVO.Rewards.Count;
            for (int r = 0; r < rLength; r++)
            {
                IRewardItemNodeVO reward = buildingLevelVO.Rewards[r];
                // Rewards are matched to properties by XmlId, while buffs use PropertyID.
                var iPropertyItemNodeVO = balancingModel.GetPropertyItemVOById(reward.XmlId);
                inventory.AddItem(new InventoryItem(iPropertyItemNodeVO));
                inventory.SetValue(iPropertyItemNodeVO.Id, reward.Value, false);
            }

            return inventory;
        }

        /// <summary>
        /// If the health property is present, max and current health are both set to its value and
        /// the model becomes destructible. If it is absent, the model is marked indestructible and
        /// its health is left as it was. Support tool points and reward XP are only overwritten
        /// when their properties exist.
        /// </summary>
        public static void InitDestructibleModel(DestructibleModelBase destructible, Inventory inventory)
        {
            if (inventory.HasItem(101003006))
            {
                destructible.MaxHealthPoints = inventory.GetLongValue(101003006);
                destructible.HealthPoints = destructible.MaxHealthPoints;
                destructible.IsDestructible = true;
            }
            else
            {
                destructible.IsDestructible = false;
            }

            if (inventory.HasItem(101000004))
            {
                destructible.SupportToolPoints = inventory.GetLongValue(101000004);
            }

            if (inventory.HasItem(101003002))
            {
                destructible.RewardUnitXP = inventory.GetLongValue(101003002);
            }
        }
    }
}
