/*
 * Builds and shows the confirmation dialog for constructing a new building or upgrading an
 * existing one. The level id is resolved as in the info dialog; an upgrade then shows the next
 * level's static data, and a new build shows the level itself. Costs come from the cost validator.
 * CanBuild and a warning are set by two checks in order: first the building count limit, for new
 * builds only, then the required player level. Stats are built from the shown level and, for
 * upgrades, rewritten against the current level's buffs. Finally the instant-build price is
 * compared with the player's hard currency.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui.vos;
using com.elroria.actionRTS.contexts.basemanagement.view.signals.ui.vos;
using com.elroria.actionRTS.contexts.basemanagement.view.utils;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.gameEntity.model;
using com.elroria.actionRTS.entities;
using com.elroria.actionRTS.localization.utils;
using com.elroria.actionRTS.localization.vos;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;
using com.elroria.ggLog;
using Core.Localization;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.basemanagement.controller.commands.ui
{
    /// <summary>
    /// Opens the confirmation dialog when the player wants to start the construction or upgrade process.
    /// </summary>
    public class OpenConstructionConfirmationDialogCommand : Command
    {
        #region Injects

        [Inject] public OpenConstructionConfirmationDialogSignalVO SignalVO { get; set; }
        [Inject] public IStaticDataService StaticDataService { get; set; }
        [Inject] public BalancingModel BalancingModel { get; set; }
        [Inject] public IFormulaService FormulaService { get; set; }
        [Inject] public ICostValidatorService CostValidator { get; set; }
        [Inject] public IGameEntityService GameEntityService { get; set; }
        [Inject] public IPlayerBaseService PlayerBaseService { get; set; }
        [Inject] public OpenDialogSignal OpenDialogSignal { get; set; }
        [Inject] public IResourcesService ResourcesService { get; set; }
        #endregion Injects

        #region Public

        public override void Execute()
        {
            int buildingLevelId = GetBuildingLevelId();
            // Zero is returned when an entity token does not resolve to a building, and then no
            // dialog opens.
            if (buildingLevelId == 0)
                return;

            // For an upgrade buildingLevelId is the current level, so the dialog describes the
            // level that would be reached; a null result ends the command in the check below.
            IBuildinglevelItemNodeVO buildingLevel = SignalVO.IsUpgrade ? StaticDataService.GetNextBuildingLevel(buildingLevelId) : StaticDataService.GetBuildingLevel(buildingLevelId);
            PlayerEntity player = GameEntityService.GetOwnPlayer();

            if (buildingLevel == null || player == null)
                return;

            ConstructionConfirmationDialogPropertiesVO dialogData = new ConstructionConfirmationDialogPropertiesVO
            {
                SlotId = SignalVO.SlotId,
                ItemId = SignalVO.ItemId,
                BuildingName = buildingLevel.Name,
                BuildingLevelId = buildingLevel.Id,
                BuildingAssetName = buildingLevel.AssetName,
                BuildingTime = buildingLevel.BuildingTime,
                IsUpgrade = SignalVO.IsUpgrade,
                Title = new TextLocalizeVO(),
            };

            // Upgrades get a templated title filled with the name and the raw level number; new
            // builds use the building's name text id alone.
            if (SignalVO.IsUpgrade)
            {
                dialogData.Title.TextId = "constructionBusy_dialog_container_text";
                dialogData.Title.Replacements = new Hashtable
                {
                    { "{BUILDINGNAME}", Localize.Text(LocalizeUtil.GetBuildingNameTextId(buildingLevel.Name)) },
                    { "{BUILDINGLEVEL}", buildingLevel.Level }
                };
            }
            else
            {
                dialogData.Title.TextId = LocalizeUtil.GetBuildingNameTextId(buildingLevel.Name);
            }

            dialogData.Description = new TextLocalizeVO
            {
                TextId = LocalizeUtil.GetBuildingDescriptionTextId(buildingLevel.Name),
            };

            Int32 level = player.GetCurrentLevel();
            Int32 requiredPlayerLevel = StaticDataService.GetRequiredPlayerLevel(buildingLevel.Id);
            Int32 buildingMaxCount = StaticDataService.GetBuildingMaxCount(buildingLevel.BuildingId);
            Int32 buildingCount = PlayerBaseService.GetBuildingCount(buildingLevel.BuildingId);

            List<CostInfoPropertiesVO> costs;
            // Costs for the shown level are filled through the out parameter; the returned value
            // is not used here, so affordability does not affect CanBuild.
            CostValidator.CheckCostsForBuilding(buildingLevel.Id, false, out costs);
            dialogData.Costs = costs;

            // The limit applies only to new buildings. With a max count of 2 and 2 already built,
            // building is refused, the warning shows the limit text and the cost list is emptied.
            if (!SignalVO.IsUpgrade && buildingCount >= buildingMaxCount)
            {
                dialogData.CanBuild = false;
                dialogData.Warning = new TextLocalizeVO { TextId = "generic_limit_reached" };
                dialogData.Costs.Clear();
            }
            else if (level < requiredPlayerLevel)
            {
                // Checked only when the count limit did not trigger, so at most one warning is
                // set; in this case the costs stay in the list and the warning names the required
                // level.
                dialogData.CanBuild = false;
                dialogData.Warning = new TextLocalizeVO
                {
                    TextId = "generic_information_levelRequirement",
                    Replacements = new Hashtable { { "{PLAYERLEVEL}", requiredPlayerLevel } }
                };
            }
            else
            {
                dialogData.CanBuild = true;
            }

            // Stats first describe the shown level on its own, built the same way as in the info
            // dialog.
            dialogData.Stats.AddRange(buildingLevel.UnlockUnitLevelId > 0 ? OnBuildStatsUnitBuilding(buildingLevel, buildingLevelId) : OnBuildStatsNoUnitBuilding(buildingLevel));

            // For upgrades, each stat whose id matches a buff of the current level becomes a
            // comparison. For buff-based stats, a next value of 150 against a current value of 100
            // gives Value 100 and Bonus 50. Stats without a matching buff keep their values.
            if (SignalVO.IsUpgrade)
            {
                IBuildinglevelItemNodeVO currentBuildingLevel = StaticDataService.GetBuildingLevel(buildingLevelId);
                if (currentBuildingLevel != null)
                {
                    for (int i = 0; i < currentBuildingLevel.Buffs.Count; i++)
                    {
                        var buff = currentBuildingLevel.Buffs[i];
                        for (int j = 0; j < dialogData.Stats.Count; j++)
                        {
                            var stat = dialogData.Stats[j];
                            if (stat.Id == buff.PropertyID)
                            {
                                // Bonus must be computed before Value is overwritten, since it
                                // reads the next level's value still held in Value.
                                stat.Bonus = stat.Value - buff.Value;
                                stat.Value = buff.Value;
                            }
                        }
                    }
                }
            }

            dialogData.InstantBuildCost = FormulaService.CalculateInstantBuildCost(buildingLevel.Id);
            // Equal amounts count as enough, so a cost of 50 with exactly 50 hard currency allows
            // the instant build.
            dialogData.HasEnoughHardCurrencyForInstantBuild = dialogData.InstantBuildCost <= ResourcesService.GetPlayerHardCurrencyAmount();

            OpenDialogSignal.Dispatch(new OpenDialogVO(new ScreenIdentifier("ConstructionConfirmationDialog"), dialogData), DialogPriority.ForceForeground);
        }

        #endregion Public

        #region Private

        /// <summary>
        /// Gets the building level id based on the signal values.
        /// </summary>
        private int GetBuildingLevelId()
        {
            // An entity token means the item is a placed building, and its current level id is
            // taken from the entity.
            if (SignalVO.ItemId.EntityToken != null)
            {
                BuildingEntity entity = GameEntityService.GetGameEntity(SignalVO.ItemId.EntityToken) as BuildingEntity;
                if (entity != null)
                    return entity.BuildingLevelId;
                else
                    GGLog.LogWarning("Provided id '" + SignalVO.ItemId + "' is not from building entity, can't upgrade.", ggLog.LogMessageType.UserInterface);

                // Reached only when the entity is missing or is not a building, after the warning
                // has been logged.
                return 0;
            }
            else
            {
                return SignalVO.BuildingLevelId;
            }
        }

        /// <summary>
        /// Pairs infos by index between the passed level and the level looked up by
        /// buildingLevelId. Value comes from the looked-up level and Bonus is the difference, so
        /// 120 against 100 gives Value 100 and Bonus 20. For an upgrade this compares the next
        /// level with the current one, and the current level must have at least as many infos.
        /// </summary>
        private List<StatInfoPropertiesVO> OnBuildStatsUnitBuilding(IBuildinglevelItemNodeVO nextBuildingLevelVo, int buildingLevelId)
        {
            var result = new List<StatInfoPropertiesVO>();
            IBuildinglevelItemNodeVO currentBuildingLevelVo = StaticDataService.GetBuildingLevel(buildingLevelId);

            for (int i = 0; i < nextBuildingLevelVo.Infos.Count; i++)
            {
                IInfoItemNodeVO newInfo = nextBuildingLevelVo.Infos[i];
                IInfoItemNodeVO oldInfo = currentBuildingLevelVo.Infos[i];
                StatInfoPropertiesVO statInfoPropertiesVO = new StatInfoPropertiesVO()
                {
                    Id = newInfo.XmlId,
                    IsPercentageValue = false,
                    Value = oldInfo.Value,
                    Bonus = newInfo.Value - oldInfo.Value
                };

                result.Add(statInfoPropertiesVO);
            }

            return result;
        }

        private List<StatInfoPropertiesVO> OnBuildStatsNoUnitBuilding(IBuildinglevelItemNodeVO building)
        {
            List<StatInfoPropertiesVO> result = new List<StatInfoPropertiesVO>();

            // One stat per buff of the given level, with Value set to the buff value and no bonus
            // yet; BuildingInfoUtil decides the percentage flag.
            for (int i = 0; i < building.Buffs.Count; i++)
            {
                var buff = building.Buffs[i];
                StatInfoPropertiesVO statInfoPropertiesVO = new StatInfoPropertiesVO()
                {
                    Id = buff.PropertyID,
                    IsPercentageValue = BuildingInfoUtil.IsPercentageStat(buff.PropertyID),
                    Value = buff.Value,
                };

                result.Add(statInfoPropertiesVO);
            }

            return result;
        }

        #endregion Private
    }
}
