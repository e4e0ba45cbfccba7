/*
 * Opens the unlock-slot dialog for the injected slot id, but only when the slot exists, can be
 * unlocked and is still locked, and the own player is known. The dialog properties combine the
 * slot's required player level, a summary of each building level the slot offers, and the slot's
 * unlock costs from static data. Each cost is routed by its cost type and resource id into the
 * steel, fuel or hard-currency fields. Each of those fields gets a flag saying whether the
 * player's current stock covers it. The finished properties go out through the open-dialog signal
 * with forced foreground priority.
 */
using com.elroria.actionRTS.balancing.gen;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui;
using com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui.vos;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.model.playerBase;
using com.elroria.actionRTS.contexts.main.model.playerBase.impl;
using com.elroria.actionRTS.entities;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;
using com.elroria.gameEntity.vos.balancing.cost;
using strange.extensions.command.impl;
using System.Collections.Generic;

namespace com.elroria.actionRTS.contexts.basemanagement.controller.commands.ui
{
    public class OpenUnlockSlotDialogCommand : Command
    {
        [Inject]
        public int SlotId { get; set; }

        [Inject]
        public PlayerBaseModel PlayerBaseModel { get; set; }

        [Inject]
        public IPlayerBaseService PlayerBaseService { get; set; }

        [Inject]
        public IGameEntityService GameEntityService { get; set; }

        [Inject]
        public IStaticDataService StaticDataService { get; set; }

        [Inject]
        public OpenDialogSignal OpenDialogSignal { get; set; }

        public override void Execute()
        {
            IPlayerBaseSlotModel slot = PlayerBaseModel.GetSlot(SlotId);
            PlayerEntity playerModel = GameEntityService.GetOwnPlayer();
            // If any of these checks fails, Execute returns without logging anything or showing a
            // dialog.
            if (slot != null && (slot.CanUnlock && playerModel != null))
            {
                if (!slot.Unlocked)
                {
                    OpenUnlockSlotDialog(slot, playerModel);
                }
            }
        }

        private void OpenUnlockSlotDialog(IPlayerBaseSlotModel slot, PlayerEntity player)
        {
            int playerLevel = player.GetCurrentLevel();

            // Below the slot's required level the player may only pay with hard currency, e.g.
            // player level 4 against a requirement of 6 sets IsHardCurrencyOnly to true.
            var vo =
                new UnlockSlotDialogPropertiesVO
                {
                    SlotId = SlotId,
                    IsHardCurrencyOnly = playerLevel < slot.RequiredLevelToUnlock,
                    RequiredPlayerLevel = slot.RequiredLevelToUnlock,
                    Buildings = GetSlotBuildings(slot.SlotID, playerLevel)
                };

            // Costs whose type or resource id is not handled below are skipped, so the matching
            // dialog fields keep the values the new properties object starts with.
            var slotCosts = StaticDataService.GetSlotCosts(SlotId);
            for (int i = 0; i < slotCosts.Count; i++)
            {
                var cost = slotCosts[i];
                // Static data gives the cost type as a string, which is mapped to the CostType
                // enum so the switch can route it.
                var type = BalancingNamesConverter.GetCostTypeForString(cost.Type);

                switch (type)
                {
                    case CostType.Unlock:
                        {
                            // The resource id is matched against fixed numeric ids, and this id
                            // fills the steel fields.
                            if (cost.ResourceId == 101000003)
                            {
                                vo.SteelCost = cost.Amount;
                                // "Enough" means at least the cost, so 500 steel against a cost of
                                // 500 counts as enough.
                                vo.PlayerHasEnoughSteel = player.GetSteel() >= cost.Amount;
                            }
                            else if (cost.ResourceId == 101000002)
                            {
                                vo.FuelCost = cost.Amount;
                                vo.PlayerHasEnoughFuel = player.GetFuel() >= cost.Amount;
                            }
                        }
                        break;

                    // Hard-currency costs use their own cost type and count only for their own
                    // resource id.
                    case CostType.UnlockHC:
                        {
                            if (cost.ResourceId == 101000001)
                            {
                                vo.HardCurrencyCost = cost.Amount;
                                vo.PlayerHasEnoughHardCurrency = player.GetHardCurrency() >= cost.Amount;
                            }
                        }
                        break;
                }
            }

            OpenDialogSignal.Dispatch(new OpenDialogVO(new ScreenIdentifier("UnlockSlotDialog", "Default"), vo), DialogPriority.ForceForeground);
        }

        /// <summary>
        /// Lists every building level the slot offers, together with its required player level, the
        /// building's maximum count and how many of that building the player already has.
        /// </summary>
        private List<BuildingInfoPropertiesVO> GetSlotBuildings(int slotId, int playerLevel)
        {
            var buildings = new List<BuildingInfoPropertiesVO>();

            var buildingLevels = StaticDataService.GetSlotBuildings(slotId);
            for (int i = 0; i < buildingLevels.Count; i++)
            {
                IBuildinglevelItemNodeVO buildingLevel = buildingLevels[i];
                var requiredLevel = StaticDataService.GetRequiredPlayerLevel(buildingLevel.Id);
                var maxCount = StaticDataService.GetBuildingMaxCount(buildingLevel.BuildingId);
                // The maximum and current counts are looked up by building id, not level id, so
                // all levels of one building share them.
                var count = PlayerBaseService.GetBuildingCount(buildingLevel.BuildingId);

                buildings.Add(new BuildingInfoPropertiesVO
                {
                    BuildingLevelId = buildingLevel.Id,
                    Name = buildingLevel.Name,
                    Description = buildingLevel.AssetName,
                    RequiredPlayerLevel = requiredLevel,
                    IsUnlocked = playerLevel >= requiredLevel,
                    MaxCount = maxCount,
                    Count = count,
                    AssetName = buildingLevel.AssetName
                });
            }

            // Sorts ascending by building level id, e.g. ids 30, 10 and 20 come out as 10, 20 and
            // 30.
            buildings.Sort((left, right)=> left.BuildingLevelId - right.BuildingLevelId);

            return buildings;
        }
    }
}
