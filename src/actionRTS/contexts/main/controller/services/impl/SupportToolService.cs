/*
 * Builds support tool models from balancing data for a list of level ids and hands each one to the
 * injected SupportToolListModel. The two getters only read from that list model, so the tools Init
 * creates are served from there by id or as a full list. GetInitialSupportToolPoints works
 * separately, reading a cascading buff from the own player's base.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.contexts.main.model.supportTools;
using com.elroria.actionRTS.entities;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.gameEntity.model;
using com.elroria.gameEntity.model.items.components;

namespace com.elroria.actionRTS.contexts.main.controller.services.impl
{
	public class SupportToolService : ISupportToolService
	{
        [Inject]
        public BalancingModel BalancingModel { get; set; }
        [Inject]
        public SupportToolListModel SupportToolListModel { get; set; }
        [Inject]
        public IGameEntityService GameEntityService { get; set; }

        /// <summary>
        /// A level id is skipped when its level entry or its support tool entry is missing from
        /// balancing data. The other ids each produce a model that is passed on to the list model.
        /// </summary>
        public void Init(List<int> levelIds)
        {
            for (int i = 0; i < levelIds.Count; i++)
            {
                ISupporttoollevelItemNodeVO levelVO = BalancingModel.GetItemVO<ISupporttoollevelItemNodeVO>(levelIds[i]);
                if (levelVO == null)
                {
                    continue;
                }

                ISupporttoolItemNodeVO supportToolVo = BalancingModel.GetItemVO<ISupporttoolItemNodeVO>(levelVO.SupportToolId);
                if (supportToolVo == null)
                {
                    continue;
                }

                // Damage and Cost start at 0 and stay 0 when the level has no matching buff or
                // cost entry.
                SupportToolModel supportToolModel = new SupportToolModel
                {
                    Id = levelVO.SupportToolId,
                    Name = supportToolVo.Name,
                    LevelId = levelVO.Id,
                    LevelName = levelVO.Name,
                    Level = levelVO.Level,
                    Damage = 0,
                    Cost = 0,
                    UnaffectedBuildingId = new List<int>(),
                    AffectedTiles = new List<GridIndex>(),
                    AssetName = levelVO.AssetName
                };

                //Damage
                for (int j = 0; j < levelVO.Buffs.Count; j++)
                {
                    // The first buff with this property id supplies the damage; any later match is
                    // ignored.
                    if (levelVO.Buffs[j].PropertyID != 101003007)
                        continue;

                    supportToolModel.Damage = levelVO.Buffs[j].Value;
                    break;
                }

                //Cost
                for (int j = 0; j < levelVO.Costs.Count; j++)
                {
                    // The first cost entry with this resource id supplies the cost.
                    if (levelVO.Costs[j].ResourceId != 101000004)
                        continue;

                    supportToolModel.Cost = levelVO.Costs[j].Amount;
                    break;
                }

                //Unaffected buildings
                for (int j = 0; j < supportToolVo.UnaffectedBuildings.Count; j++)
                {
                    IUnaffectedBuildingItemNodeVO unaffectedBuildingItem = supportToolVo.UnaffectedBuildings[j];
                    supportToolModel.UnaffectedBuildingId.Add(unaffectedBuildingItem.XmlId);
                }

                //Affected tiles
                //Support tool
                for (int j = 0; j < supportToolVo.Tiles.Count; j++)
                {
                    ITileItemNodeVO tile = supportToolVo.Tiles[j];
                    supportToolModel.AffectedTiles.Add(new GridIndex(tile.Row, tile.Col));
                }

                //Level tiles
                for (int j = 0; j < levelVO.Tiles.Count; j++)
                {
                    ITileItemNodeVO tile = levelVO.Tiles[j];
                    supportToolModel.AffectedTiles.Add(new GridIndex(tile.Row, tile.Col));
                }

                SupportToolListModel.AddOrUpdateSupportTool(supportToolModel);
            }
        }

        public ISupportToolModel GetSupportToolModel(int supportToolId)
        {
            return SupportToolListModel.GetSupportTool(supportToolId);
        }

	    /// <summary>
	    /// The copy is needed because List&lt;T&gt; is invariant, so a List&lt;SupportToolModel&gt;
	    /// cannot be returned as List&lt;ISupportToolModel&gt;; callers get a new list holding the
	    /// same model references.
	    /// </summary>
	    public List<ISupportToolModel> GetAllSupportTools()
	    {
	        List<ISupportToolModel> supportTools = new List<ISupportToolModel>();
	        List<SupportToolModel> allSupportTools = SupportToolListModel.GetAllSupportTools();
	        for (int i = 0; i < allSupportTools.Count; i++)
	        {
	            SupportToolModel supportToolModel = allSupportTools[i];
	            supportTools.Add(supportToolModel);
	        }

	        return supportTools;
	    }

	    /// <summary>
	    /// Returns 0 when there is no own player, no player base, or no cascading buff for the
	    /// fixed item id. Otherwise it returns the first buff's value cast to int.
	    /// </summary>
	    public int GetInitialSupportToolPoints()
	    {
	        PlayerEntity ownPlayer = GameEntityService.GetOwnPlayer();
	        if (ownPlayer == null || ownPlayer.PlayerBase == null)
	        {
	            return 0;
	        }

	        List<Buff> supportPointBuffs = ownPlayer.PlayerBase.GetCascadingBuffForItemId(101000005);
	        if (supportPointBuffs.Count == 0)
	        {
	            return 0;
	        }

	        return (int) supportPointBuffs[0].Value;
	    }
	}
}
