/*
 * Shows a single cost line: the resource's icon, the amount coloured and check-marked by whether
 * it is affordable, and an optional popover naming the resource. Awake asks the asset provider for
 * the icons configuration through a callback, and Init uses it only if it has already arrived.
 */
using com.elroria.assetbundle.assetprovider;
using com.elroria.actionRTS.configurations;
using com.elroria.actionRTS.contexts.main.popovers.view.views;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.localization.controller.services.impl;
using com.elroria.actionRTS.localization.view.views;
using UnityEngine;
using UnityEngine.UI;

namespace com.elroria.actionRTS.contexts.basemanagement.view.views.ui
{
    public class CostInfoView : MonoBehaviour
    {
        /// <summary>
        /// Init uses these two colours for the amount: red by default when funds are short, white
        /// when they suffice; both can be changed in the inspector.
        /// </summary>
        [SerializeField]
        protected Color InsufficientFundColor = Color.red;

        [SerializeField]
        protected Color SufficientFundColor = Color.white;

        [SerializeField]
        protected GameObject CheckMark;

        [SerializeField]
        protected Image Icon;

        [SerializeField]
        [Tooltip("Optional trigger for a popover that describes the cost.")]
        protected PopoverTriggerView PopoverTrigger;

        [SerializeField]
        protected NumberLocalizer Value;

        private IconsConfiguration iconsConfiguration;

        public void Awake()
        {
            AssetProvider.Instance.GetAsset<IconsConfiguration>(
              "IconsConfiguration",
              delegate (IconsConfiguration config) {
                  iconsConfiguration = config;
              });
        }

        public void Init(CostInfoPropertiesVO properties)
        {
            // Until the configuration arrives, the icon keeps its previous sprite.
            if(iconsConfiguration != null)
            {
                Icon.sprite = iconsConfiguration.GetSpriteForRewardId(properties.ResourceId);
            }

            Value.Value = properties.Value;
            Value.TextObject.color = properties.IsSufficient ? SufficientFundColor : InsufficientFundColor;

            CheckMark.SetActive(properties.IsSufficient);

            // The popover is optional; when no trigger is assigned, the resource name is not set
            // anywhere.
            if (PopoverTrigger != null)
            {
                PopoverTrigger.SetText(LocalizationService.Instance.GetNameTextId(properties.ResourceId));
            }
        }
    }
}
