/*
 * Works out which tiles a support tool would hit around a chosen centre tile. Each of the tool's
 * tile offsets is added to the centre. The results are kept when they lie inside the map size and
 * pass ValidateTarget, and they go out in a confirmation. Nothing is dispatched when the tool or
 * the map cannot be found.
 */
namespace com.elroria.actionRTS.contexts.gameplay.controller.commands
{
    using com.elroria.actionRTS.balancing.gen.vos;
    using com.elroria.actionRTS.contexts.main.controller.services;
    using com.elroria.actionRTS.contexts.main.model.supportTools;
    using gameEntity.model;
    using com.elroria.actionRTS.contexts.gameplay.controller.services;
    using com.elroria.actionRTS.contexts.gameplay.controller.signals;
    using com.elroria.actionRTS.contexts.gameplay.controller.signals.vo;
    using com.elroria.actionRTS.contexts.gameplay.model.map;
    using com.elroria.actionRTS.contexts.gameplay.model.map.impl;
    using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
    using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
    using strange.extensions.command.impl;
    using System.Collections.Generic;

    public class CreateSupportToolTargetCommand : Command
    {
        [Inject]
        public CreateSupportToolTargetVO Params { get; set; }

        [Inject]
        public ISupportToolService SupportToolService { get; set; }

        [Inject]
        public IMapService MapService { get; set; }

        [Inject]
        public BalancingModel BalancingModel { get; set; }

        [Inject]
        public CreateSupportToolTargetConfirmSignal ConfirmSignal { get; set; }

        public override void Execute()
        {
            ISupportToolModel supportToolModel = SupportToolService.GetSupportToolModel(Params.SupportToolId);
            MapModel mapModel = MapService.GetMap();

            if (supportToolModel != null && mapModel != null)
            {
                List<GridIndex> validTiles = new List<GridIndex>();
                for (int i = 0; i < supportToolModel.AffectedTiles.Count; i++)
                {
                    // Offsets are relative to the chosen centre tile.
                    GridIndex currentTile = Params.GridIndex + supportToolModel.AffectedTiles[i];
                    GridSize size = mapModel.Size;
                    // For example, with five offsets, where two land outside the map and one lands
                    // on a unit, two tiles are kept.
                    if (size.Contains(currentTile) && ValidateTarget(supportToolModel, currentTile))
                    {
                        validTiles.Add(currentTile);
                    }
                }

                // The centre is checked on its own. If it fails, the confirmation is still sent,
                // but with no affected tiles, even if some surrounding tiles passed.
                if (!ValidateTarget(supportToolModel, Params.GridIndex))
                {
                    ConfirmSignal.Dispatch(new CreateSupportToolTargetConfirmVO()
                    {
                        SupportToolId = Params.SupportToolId,
                        CenterTile = Params.GridIndex,
                        AffectedTiles = new List<GridIndex>()
                    });
                }
                else
                {
                    ConfirmSignal.Dispatch(new CreateSupportToolTargetConfirmVO()
                    {
                        SupportToolId = Params.SupportToolId,
                        CenterTile = Params.GridIndex,
                        AffectedTiles = validTiles
                    });
                }
            }
        }

        /// <summary>
        /// Decides whether a tile may be hit. An empty tile passes and a tile holding a unit fails.
        /// For any other destructible, the tile fails only when its balancing entry resolves to a
        /// building level node whose building id is in the tool's unaffected list.
        /// </summary>
        private bool ValidateTarget(ISupportToolModel supportToolModel, GridIndex currentTile)
        {
            IDestructible destructible = MapService.GetDestructibleOnTile(currentTile);

            if (destructible == null)
            {
                return true;
            }
            else if (destructible is IUnitModel)
            {
                return false;
            }
            else
            {
                // The destructible's balancing id is looked up as a building level node. A null
                // result lets the tile pass.
                IBuildinglevelItemNodeVO buildingNode = BalancingModel.GetItemVO<IBuildinglevelItemNodeVO>(((IVisualComponent)destructible).BalancingId);
                if (buildingNode != null && supportToolModel.UnaffectedBuildingId.Contains(buildingNode.BuildingId) == true)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
