/*
 * Builds the level-up dialog for one unit. SetProperties looks up the unit's level data, unit data
 * and parent building through the static data service, then fills in the name, icon and level
 * label, an optional level-cap notice and one stat row per entry. Awake registers the view as the
 * static Instance, requests the images configuration asynchronously and hides the stat row
 * template so that only clones appear. SetCallbacks wires the collect button separately.
 */
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.commons.ui.view.views.vos;
using com.elroria.actionRTS.configurations;
using com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui.vos;
using com.elroria.actionRTS.contexts.basemanagement.view.views.ui;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.entities;
using com.elroria.actionRTS.localization.utils;
using com.elroria.actionRTS.localization.view.views;
using com.elroria.actionRTS.ui.view.views;
using com.elroria.assetbundle.assetprovider;
using Core.Localization;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace com.elroria.actionRTS.commons.ui.view.views
{
    public class UnitLevelUpDialogView : DialogScreenView
    {
        [SerializeField]
        protected Image BuildingIcon;
        [SerializeField]
        protected TextLocalizer UnitNameText;
        [SerializeField]
        protected Text LevelText;
        [SerializeField]
        protected GameObject InfoTextGameObject;
        [SerializeField]
        protected Text InfoText;
        [SerializeField]
        protected ScrollRect StatsScrollRect;
        [SerializeField]
        protected StatInfoView StatInfoTemplate;
        [SerializeField]
        public Button CollectButton;

        /// <summary>
        /// Stays null until the asset callback in Awake runs; SetUnitIcon reads it, so
        /// SetProperties depends on that callback having run first.
        /// </summary>
        private ImagesConfiguration imagesConfiguration;

        /// <summary>
        /// Set in Awake and cleared in OnDestroy; when several of these views awake, the last one
        /// overwrites the reference.
        /// </summary>
        public static UnitLevelUpDialogView Instance { get; private set; }

        [Inject]
        public IStaticDataService StaticDataService { get; set; }

        [Inject]
        public IPlayerBaseService PlayerBaseService { get; set; }

        protected override void Awake()
        {
            base.Awake();
            Instance = this;

            AssetProvider.Instance.GetAsset<ImagesConfiguration>("ImagesConfiguration", config => { imagesConfiguration = config; });

            // The template only serves as the source for Instantiate; each clone is switched on in
            // AddStatInfoView.
            StatInfoTemplate.gameObject.SetActive(false);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            Instance = null;
        }

        public void SetCallbacks(UnityAction onCollect)
        {
            if (CollectButton != null)
            {
                // AddListener adds another listener each time it is called, so onCollect runs once
                // for every SetCallbacks call made on this view.
                CollectButton.onClick.AddListener(onCollect);
            }
        }

        public void SetProperties(UnitLevelUpDialogPropertiesVO properties)
        {
            var unitLevelData = StaticDataService.GetUnitLevel(properties.UnitToLevelUp.BalancingLevelID);
            var unitData = StaticDataService.GetUnit(unitLevelData.UnitId);
            var unitVO = properties.UnitToLevelUp;
            // Requires the unit's Parent to be a BuildingEntity; the cast throws
            // InvalidCastException otherwise.
            var buildingVO = StaticDataService.GetBuildingItemVOById(((BuildingEntity)unitVO.Parent).BuildingId);
            SetUnitNameLabel(unitData.Name);
            SetUnitIcon(unitLevelData.AssetName);
            // The cap text is shown only when the requested level equals the unit's balancing
            // level and the base service reports the cap. With balancing level 5 at the cap,
            // LevelToShow 5 shows the cap text and LevelToShow 4 shows the normal level text.
            if (unitLevelData.Level == properties.LevelToShow && PlayerBaseService.HasReachedLevelCap(unitVO))
            {
                SetUnitLevelCapText(properties.LevelToShow);
                EnableInfoCapText(buildingVO.Name);
            }
            else
            {
                SetUnitLevelText(properties.LevelToShow);
                DisableInfoCapText();
            }

            AddStatInfoView(properties.Stats);
        }

        private void SetUnitNameLabel(string unitName)
        {
            UnitNameText.Text = LocalizeUtil.GetUnitNameTextId(unitName);
        }

        private void SetUnitIcon(string assetName)
        {
            BuildingIcon.sprite = imagesConfiguration.UnitSprites.GetSprite(assetName);
        }

        private void SetUnitLevelCapText(int level)
        {
            // The key is lowercased before lookup, and "{0}" is replaced with the level formatted
            // by Localize.Number.
            LevelText.text = Localize.Text("levelUp_unit_dialog_levelCap".ToLower(), new Hashtable { { "{0}", Localize.Number(level) } });
        }

        private void SetUnitLevelText(int level)
        {
            LevelText.text = Localize.Text("levelUp_unit_dialog_level".ToLower(), new Hashtable { { "{0}", Localize.Number(level) } });
        }

        private void EnableInfoCapText(string buildingName)
        {
            string buildingNameId = LocalizeUtil.GetBuildingNameTextId(buildingName);
            InfoTextGameObject.SetActive(true);
            // The building name is resolved to its text ID and localized first, then substituted
            // for "{BUILDINGNAME}".
            InfoText.text = Localize.Text("levelUp_unit_dialog_levelCapInfo".ToLower(), new Hashtable { { "{BUILDINGNAME}", Localize.Text(buildingNameId) } });
        }

        private void DisableInfoCapText()
        {
            InfoTextGameObject.SetActive(false);
        }

        private void AddStatInfoView(IList<StatInfoPropertiesVO> statsList)
        {
            // Rows are appended to whatever is already under the scroll content; nothing is
            // cleared here.
            for (int i = 0; i < statsList.Count; i++)
            {
                var statInfoView = Instantiate(StatInfoTemplate);
                // A null clone ends the loop, so the remaining stats are not added.
                if (statInfoView == null)
                {
                    return;
                }

                // Passing false keeps the template's local position, rotation and scale instead of
                // preserving its world transform.
                statInfoView.transform.SetParent(StatsScrollRect.content, false);

                statInfoView.gameObject.SetActive(true);
                statInfoView.Init(statsList[i]);
            }
        }
    }
}
