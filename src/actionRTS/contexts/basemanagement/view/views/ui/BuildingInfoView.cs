/*
 * Shows one building entry in the selection list: a background for the locked, available or
 * cap-reached state, the building icon, a localized name and description, a count against its
 * maximum, a lock and a player level warning. Init records BuildingLevelId from the VO, and the
 * click listener added by SetCallback reads it when tapped, so the id reported is the one from the
 * latest Init. The icon is only set once the ImagesConfiguration requested in Awake has arrived.
 */
using com.elroria.actionRTS.commons;
using com.elroria.actionRTS.configurations;
using com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui.vos;
using com.elroria.actionRTS.localization.utils;
using com.elroria.actionRTS.localization.view.views;
using Core.Localization;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace com.elroria.actionRTS.contexts.basemanagement.view.views.ui
{
    /// <summary>
    /// Description: This shows the available building on the building selection dialog
    /// </summary>
    public class BuildingInfoView : MonoBehaviourBase
    {
        [SerializeField]
        protected Image Background;

        [SerializeField]
        protected Sprite BackgroundAvailableSprite;

        [SerializeField]
        protected Sprite BackgroundCapReachedSprite;

        [SerializeField]
        protected Sprite BackgroundLockedSprite;

        [SerializeField]
        protected TextLocalizer Title;

        [SerializeField]
        protected TextLocalizer Description;

        [SerializeField]
        protected NumberProgressLocalizer Count;

        [SerializeField]
        protected Image Icon;

        [SerializeField]
        protected Image Lock;

        [SerializeField]
        protected TextLocalizer Warning;

        public int BuildingLevelId { get; private set; }

        private ImagesConfiguration imagesConfiguration = null;

        public override void Awake()
        {
            base.Awake();
            com.elroria.assetbundle.assetprovider.AssetProvider.Instance.GetAsset("ImagesConfiguration", (ImagesConfiguration config) =>
            {
                imagesConfiguration = config;
            });
        }

        public void SetCallback(UnityAction<int> onClick)
        {
            // The button must sit on the same object. Without one, no click is wired and nothing
            // is reported.
            Button button = GetComponent<Button>();
            if(button != null)
                button.onClick.AddListener(() => onClick(BuildingLevelId));
        }

        public void Init(BuildingInfoPropertiesVO buildingInfo)
        {
            BuildingLevelId = buildingInfo.BuildingLevelId;
            SetBackground(buildingInfo);

            if(imagesConfiguration != null)
            {
                Icon.sprite = imagesConfiguration.BuildingSprites.GetSprite(buildingInfo.AssetName);
            }
            Title.Text = LocalizeUtil.GetBuildingNameTextId(buildingInfo.Name);
            Description.Text = LocalizeUtil.GetBuildingDescriptionTextId(buildingInfo.Name);

            Count.Value = buildingInfo.Count;
            Count.MaxValue = buildingInfo.MaxCount;

            Lock.gameObject.SetActive(!buildingInfo.IsUnlocked);
            // The warning shows only for locked entries still below their cap. A locked entry at 2
            // of 3 shows it, while a locked entry at 3 of 3 or any unlocked entry hides it.
            Warning.gameObject.SetActive(!buildingInfo.IsUnlocked && buildingInfo.Count < buildingInfo.MaxCount);
            Warning.Text = "generic_information_levelRequirement";
            Warning.AddReplacement("{PLAYERLEVEL}", Localize.Number(buildingInfo.RequiredPlayerLevel, 0));
        }

        private void SetBackground(BuildingInfoPropertiesVO buildingInfo)
        {
            // Unlocked entries at or above MaxCount get the cap-reached sprite, for example 3 of
            // 3, and entries below it get the available one. Locked entries always get the locked
            // sprite, whatever their count.
            if(buildingInfo.IsUnlocked == true)
            {
                Background.sprite = buildingInfo.Count >= buildingInfo.MaxCount ?
                            BackgroundCapReachedSprite : BackgroundAvailableSprite;
            }
            else
            {
                Background.sprite = BackgroundLockedSprite;
            }
        }
    }
}
