/*
 * Saves the current defense layout on the server as a list of slot mappings, one entry for each
 * tower and each rating object in the layout. ServerRequestParams reads the layout from
 * DefenseService, and CreateMappings turns each component into an entry keyed by the slot tile at
 * the same grid position, which FindSlotId finds. ValidateAction lets the request go out only when
 * every defense requirement has a current amount equal to its required amount. On success
 * DefenseService is told the layout is saved, and server status codes are translated to local
 * status values by MapServerError.
 */
using com.elroria.actionRTS.contexts.defense.controller.signals;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.model.defense;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base.vos;
using static Gen.Com.Elroria.Rts.Commands.Data.DataNetworkCommandNetwork;
using static Gen.Com.Elroria.Rts.Commands.Data.DataStatusCodeNetwork;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses.Defense;
using Gen.Com.Elroria.Rts.Commands.Requests.Defense;
using Gen.Com.Elroria.Rts.Entities.Defense;
using System.Collections.Generic;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.defense.controller.commands.network
{
    public class SaveCurrentLayoutServerCommand : ConfirmActionSyncServerCommand<RequestDefenseSaveMappingNetwork, ResponseDefenseSaveMappingNetwork, SaveCurrentLayoutConfirmSignal, EmptyConfirmVo>
    {
        [Inject]
        public IDefenseService DefenseService { get; set; }

        protected override DataNetworkCommandType ServerCommand()
        {
            return DataNetworkCommandType.DefenseSaveMapping;
        }

        protected override RequestDefenseSaveMappingNetwork ServerRequestParams()
        {
            IMapModel currentLayout = DefenseService.GetCurrentLayout();
            List<DataDefenseMappingEntryNetwork> dataDefenseMappingEntriesNetwork = CreateMappings(currentLayout);

            // The layout's MapId is sent as DefenseMapXmlId, together with the slot entries.
            DataDefenseMappingNetwork dataDefenseMapping = new DataDefenseMappingNetwork
                {
                    DefenseMapXmlId = currentLayout.MapId,
                    SlotMappings = dataDefenseMappingEntriesNetwork
                };

            return new RequestDefenseSaveMappingNetwork
                {
                    DefenseMapping = dataDefenseMapping
                };
        }

        private List<DataDefenseMappingEntryNetwork> CreateMappings(IMapModel currentLayout)
        {
            // Towers and rating objects are collected separately, so the list holds all towers
            // first and then all rating objects, each group in the order the layout returns them.
            IVisualComponent[] towers = currentLayout.GetVisualComponents(VisualComponentType.Tower);
            IVisualComponent[] supportObjects = currentLayout.GetVisualComponents(VisualComponentType.RatingObject);
            
            List<DataDefenseMappingEntryNetwork> mappings = new List<DataDefenseMappingEntryNetwork>();
            List<ITileModel> slotTiles = currentLayout.GetSlotTiles();

            for (int i = 0; i < towers.Length; i++)
            {
                IVisualComponent tower = towers[i];
                // Only towers that implement IWeapon carry a rotation, cast to int; other towers
                // send 0.
                IWeapon weapon = tower as IWeapon;

                // The tower is cast directly to IBattleEntity to get its element id, so every
                // tower component must implement that interface or the cast throws
                // InvalidCastException.
                DataDefenseMappingEntryNetwork mapping = new DataDefenseMappingEntryNetwork
                    {
                        SlotId = FindSlotId(tower.Position, slotTiles),
                        BuildingId = ((IBattleEntity)tower).ModelUniqueId.ElementId,
                        Rotation = weapon != null ? (int)weapon.RotationAngle : 0
                    };

                mappings.Add(mapping);
            }

            for (int i = 0; i < supportObjects.Length; i++)
            {
                IVisualComponent supportObject = supportObjects[i];

                // Rating objects are sent with BuildingId -1 and only a slot id.
                DataDefenseMappingEntryNetwork mapping = new DataDefenseMappingEntryNetwork
                {
                    SlotId = FindSlotId(supportObject.Position, slotTiles),
                    BuildingId = -1
                };

                mappings.Add(mapping);
            }

            return mappings;
        }

        /// <summary>
        /// Searches the slot tiles one by one for a tile at exactly the given grid position and
        /// returns that tile's element id. The first match wins, and a position with no slot tile
        /// yields -1, which is still written into the mapping entry.
        /// </summary>
        private int FindSlotId(GridIndex objectPosition, List<ITileModel> slotTiles)
        {
            for (int i = 0; i < slotTiles.Count; i++)
            {
                ITileModel slotTile = slotTiles[i];
                if (slotTile.Position == objectPosition)
                {
                    return ((IBattleEntity)slotTile).ModelUniqueId.ElementId;
                }
            }

            return -1;
        }

        protected override bool ValidateAction(ref CommandStatusEnum requestStatus)
        {
            // Each requirement must be met exactly: a current amount above the required one fails
            // just like one below it, so required 3 with 4 placed returns false. An empty
            // requirement list passes.
            List<IDefenseRequirementItemModel> defenseRequirements = DefenseService.GetDefenseRequirements();

            for (int i = 0; i < defenseRequirements.Count; i++)
            {
                IDefenseRequirementItemModel defenseRequirement = defenseRequirements[i];
                if (defenseRequirement.RequiredAmount != defenseRequirement.CurrentAmount)
                {
                    return false;
                }
            }

            return true;
        }

        protected override void OnSuccessfulResponse(ResponseDefenseSaveMappingNetwork message, EmptyConfirmVo confirmVo)
        {
            // StartUpgradeItemServerCommand refuses to start an upgrade while
            // DefenseService.CurrentLayoutIsSaved returns false.
            DefenseService.CurrentLayoutSavedOnServerSide();
        }

        protected override CommandStatusEnum MapServerError(DataStatusCodeType dataStatusCodeType)
        {
            // INVALID_DEFENSE_BUILDING and INVALID_BUILDING share InvalidBuilding,
            // BUILDING_NOT_PLACED is reported here as MappingIncomplete, and unlisted codes become
            // Failed.
            switch (dataStatusCodeType)
            {
                case DataStatusCodeType.INVALID_DEFENSE_BASE:
                    return CommandStatusEnum.InvalidDefenseBase;
                case DataStatusCodeType.INVALID_DEFENSE_BUILDING:
                case DataStatusCodeType.INVALID_BUILDING:
                    return CommandStatusEnum.InvalidBuilding;
                case DataStatusCodeType.INVALID_DEFENSE_MAPPING:
                    return CommandStatusEnum.InvalidMapping;
                case DataStatusCodeType.INVALID_SLOT:
                    return CommandStatusEnum.InvalidSlot;
                case DataStatusCodeType.INVALID_ROTATION:
                    return CommandStatusEnum.InvalidRotation;
                case DataStatusCodeType.BUILDING_NOT_PLACED:
                    return CommandStatusEnum.MappingIncomplete;
                case DataStatusCodeType.BUILDING_DUBLICATE:
                    return CommandStatusEnum.DuplicatedItem;
                case DataStatusCodeType.SLOT_REQUIREMENT_NOT_SATISFIED:
                    return CommandStatusEnum.SlotRequirementNotSatisfied;
                default:
                    return CommandStatusEnum.Failed;
            }
        }
    }
}
