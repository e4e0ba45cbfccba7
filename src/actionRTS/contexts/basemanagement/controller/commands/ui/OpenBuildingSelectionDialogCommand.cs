/*
 * Opens the dialog that lists which buildings can be placed in a given base slot. Execute first
 * checks the slot and the own player, and only an unlocked slot goes on to the dialog. One entry
 * is built for each building level configured for that slot, combining static data (required
 * player level, maximum count) with the player's current count of that building. Entries are
 * sorted by level id and shown as a forced-foreground dialog.
 */
using System;
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui.vos;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.model.playerBase;
using com.elroria.actionRTS.contexts.main.model.playerBase.impl;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.entities;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;
using strange.extensions.command.impl;
using com.elroria.actionRTS.balancing.gen.vos;

namespace com.elroria.actionRTS.contexts.basemanagement.controller.commands.ui
{
    /// <summary>
    /// Starts the construction process or upgrade process of a building, if all requirements are met.
    /// </summary>
    public class OpenBuildingSelectionDialogCommand : Command
    {
        #region Injects

        [Inject] public Int32 SlotId { get; set; }
        [Inject] public PlayerBaseModel PlayerBaseModel { get; set; }
        [Inject] public IPlayerBaseService PlayerBaseService { get; set; }
        [Inject] public IGameEntityService GameEntityService { get; set; }
        [Inject] public IStaticDataService StaticDataService { get; set; }
        [Inject] public OpenDialogSignal OpenDialogSignal { get; set; }

        #endregion

        #region Execute

        public override void Execute()
        {
            IPlayerBaseSlotModel slot = PlayerBaseModel.GetSlot(SlotId);
            PlayerEntity player = GameEntityService.GetOwnPlayer();

            // A missing slot, a slot with CanUnlock false or a missing player ends the command
            // silently.
            if (slot == null || slot.CanUnlock == false || player == null)
                return;

            // A slot that can be unlocked but is still locked also opens nothing.
            if (slot.Unlocked)
                OpenBuildingSelectionDialog(slot, player);
        }

        private void OpenBuildingSelectionDialog(IPlayerBaseSlotModel slot, PlayerEntity player)
        {
            // The player level decides each entry's IsUnlocked flag: a building requiring level 5
            // is unlocked for a level 5 player and locked for a level 4 player.
            Int32 playerLevel = player.GetCurrentLevel();
            BuildingSelectionDialogPropertiesVO dialogData = new BuildingSelectionDialogPropertiesVO
            {
                SlotId = slot.SlotID,
                Buildings = GetSlotBuildings(slot.SlotID, playerLevel)
            };

            OpenDialogSignal.Dispatch(new OpenDialogVO(new ScreenIdentifier("BuildingSelectionDialog"), dialogData), DialogPriority.ForceForeground);
            return;
        }

        private List<BuildingInfoPropertiesVO> GetSlotBuildings(Int32 slotId, Int32 playerLevel)
        {
            List<BuildingInfoPropertiesVO> result = new List<BuildingInfoPropertiesVO>();

            List<IBuildinglevelItemNodeVO> baseSlotBuildings = StaticDataService.GetSlotBuildings(slotId);
            
            for (int i = 0; i < baseSlotBuildings.Count; i++)
            {
                IBuildinglevelItemNodeVO baseBuildingLevel = baseSlotBuildings[i];

                Int32 requiredPlayerLevel = StaticDataService.GetRequiredPlayerLevel(baseBuildingLevel.Id);
                Int32 buildingMaxCount = StaticDataService.GetBuildingMaxCount(baseBuildingLevel.BuildingId);
                // Count and max count are passed on as they are; this method does not filter out
                // buildings at their limit, it only reports the numbers.
                Int32 buildingCount = PlayerBaseService.GetBuildingCount(baseBuildingLevel.BuildingId);

                result.Add(new BuildingInfoPropertiesVO
                {
                    BuildingLevelId = baseBuildingLevel.Id,
                    Name = baseBuildingLevel.Name,
                    Description = baseBuildingLevel.AssetName,
                    RequiredPlayerLevel = requiredPlayerLevel,
                    IsUnlocked = playerLevel >= requiredPlayerLevel,
                    MaxCount = buildingMaxCount,
                    Count = buildingCount,
                    AssetName = baseBuildingLevel.AssetName
                });
            }

            // Ascending by level id through subtraction: ids 3 and 5 give -2, so 3 comes first.
            // List.Sort is not stable, so entries with equal ids may come out in any order.
            result.Sort((BuildingInfoPropertiesVO a, BuildingInfoPropertiesVO b) => { return a.BuildingLevelId - b.BuildingLevelId; });

            return result;
        }

        #endregion
    }
}
