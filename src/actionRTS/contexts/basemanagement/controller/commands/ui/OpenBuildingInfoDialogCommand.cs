/*
 * Builds and shows the slim building info dialog. The building level id comes from a live building
 * entity when the item id carries an entity token, and straight from the signal otherwise; a zero
 * id ends the command. The level's static data fills in the name, asset, level, a localized title
 * and description, and a stats list. Which stats are listed depends on whether the level unlocks a
 * unit: such levels list their info values, other levels list their buffs. The result is
 * dispatched as a forced-foreground dialog.
 */
using System.Collections;
using System.Collections.Generic;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui.vos;
using com.elroria.actionRTS.contexts.basemanagement.view.signals.ui.vos;
using com.elroria.actionRTS.contexts.basemanagement.view.utils;
using com.elroria.actionRTS.contexts.main.controller.services;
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
    /// Opens the informational dialog about the given building or building level.
    /// </summary>
    public class OpenBuildingInfoDialogCommand : Command
    {
        #region Injects

        [Inject] public OpenBuildingInfoDialogSignalVo SignalVO { get; set; }
        [Inject] public IStaticDataService StaticDataService { get; set; }
        [Inject] public IGameEntityService GameEntityService { get; set; }
        [Inject] public OpenDialogSignal OpenDialogSignal { get; set; }

        #endregion Injects

        #region Public

        public override void Execute()
        {
            int buildingLevelId = GetBuildingLevelId();
            // Zero is the not-found value of GetBuildingLevelId, including when the token does not
            // resolve to a building.
            if (buildingLevelId == 0)
                return;

            IBuildinglevelItemNodeVO buildingLevel = StaticDataService.GetBuildingLevel(buildingLevelId);
            PlayerEntity player = GameEntityService.GetOwnPlayer();

            // Without static data for the level or an own player, no dialog opens.
            if (buildingLevel == null || player == null)
                return;

            BuildingInfoDialogPropertiesVO dialogData = new BuildingInfoDialogPropertiesVO
            {
                SlotId = SignalVO.SlotId,
                ItemId = SignalVO.ItemId,
                BuildingName = buildingLevel.Name,
                BuildingLevelId = buildingLevel.Id,
                BuildingAssetName = buildingLevel.AssetName,
                BuildingLevel = buildingLevel.Level,
                Title = new TextLocalizeVO
                {
                    Replacements = new Hashtable
                    {
                        { "{BUILDINGNAME}", Localize.Text(LocalizeUtil.GetBuildingNameTextId(buildingLevel.Name)) },
                        { "{BUILDINGLEVEL}", Localize.Number(buildingLevel.Level, 0) }
                    },
                    TextId = "constructionBusy_dialog_container_text".ToLower(),
                },
                Description = new TextLocalizeVO
                {
                    TextId = LocalizeUtil.GetBuildingDescriptionTextId(buildingLevel.Name),
                }
            };

            // A positive UnlockUnitLevelId selects the info-based stats; zero or below selects the
            // buff-based stats.
            dialogData.Stats.AddRange(buildingLevel.UnlockUnitLevelId > 0 ? OnBuildStatsUnitBuilding(buildingLevel, buildingLevelId) : OnBuildStatsNoUnitBuilding(buildingLevel));

            // Opened with the same forced-foreground priority as the other dialogs in these
            // commands.
            OpenDialogSignal.Dispatch(new OpenDialogVO(new ScreenIdentifier("BuildingInfoSlim"), dialogData), DialogPriority.ForceForeground);
        }

        #endregion Public

        #region Private

        /// <summary>
        /// Gets the building level id based on the signal values.
        /// </summary>
        private int GetBuildingLevelId()
        {
            // An entity token means the id refers to a placed building, so its current level id is
            // read from that entity.
            if (SignalVO.ItemId.EntityToken != null)
            {
                BuildingEntity entity = GameEntityService.GetGameEntity(SignalVO.ItemId.EntityToken) as BuildingEntity;
                if (entity != null)
                    return entity.BuildingLevelId;
                else
                    GGLog.LogWarning("Provided id '" + SignalVO.ItemId + "' is not from building entity, can't upgrade.", ggLog.LogMessageType.UserInterface);

                // Reached only when the entity is missing or is not a BuildingEntity, after the
                // warning has been logged.
                return 0;
            }
            else
            {
                // Without a token, the level id given directly in the signal is used, and that id
                // may itself be zero.
                return SignalVO.BuildingLevelId;
            }
        }

        /// <summary>
        /// Pairs infos by index: Value is taken from the level looked up by buildingLevelId, and
        /// Bonus is the passed level's value minus it, so 120 against 100 gives Value 100 and Bonus
        /// 20. The looked-up level needs at least as many infos as the passed one.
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

            // One stat per buff, keyed by property id; BuildingInfoUtil decides whether the value
            // is a percentage, and no bonus is set here.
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
