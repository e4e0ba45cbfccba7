/*
 * Base for the unit info panels and fills in the parts they share: unit icon, level text, XP
 * progress and health slider. Subclasses override SetProperties, call this version first, and then
 * cast the properties to their own VO type. The icon sprite is set inside an asset-provider
 * callback, so it may arrive after SetProperties has returned.
 */
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.configurations;
using com.elroria.actionRTS.localization.view.views;
using com.elroria.assetbundle.assetprovider;
using com.elroria.assetbundle.fileLoading.delegates;
using Core.Localization;
using UnityEngine;
using UnityEngine.UI;
using Assets.Source.com.elroria.actionRTS.commons.ui.view.views;

namespace com.elroria.actionRTS.contexts.gameplay.view.views.ui.impl
{
    public class UnitInfoViewBase : MonoBehaviour
    {
        #region Level Info

        [SerializeField, Header("Level Info")]
        protected Image Icon;

        [SerializeField]
        protected TextLocalizer Level;

        [SerializeField]
        protected  Slider Xp;

        [SerializeField]
        protected  Slider Health;

        #endregion

        #region Interactable

        [SerializeField, Header("Interactable")]
        public  Button Button;

        [SerializeField]
        public  Animator Animator;

        #endregion

        #region Private Fields

        private ImagesConfiguration imagesConfiguration;

        #endregion

        #region Public Methods

        public virtual void SetProperties(UnitInfoVOBase properties)
        {
            // The lambda captures properties, so a late callback still applies the icon of the
            // unit it was requested for.
            AssetProvider.Instance.GetAsset<ImagesConfiguration>("ImagesConfiguration", new RetrieveAssetFromAssetBundleDelegate<ImagesConfiguration>
                (config => {

                    Icon.sprite = config.UnitSprites.GetSprite(properties.UnitAssetName);
                }));

            Level.Text = "generic_unitlevel_info";
            Level.AddReplacement("{UNITLEVEL}", Localize.Number(properties.UnitLevel, 0));

            // The slider spans only the current level. For example, thresholds of 100 and 200 with
            // 150 XP fill the bar halfway.
            Xp.minValue = properties.UnitCurrentLevelRequiredXp;
            Xp.maxValue = properties.UnitNextLevelRequiredXp;
            Xp.value = properties.UnitXp;

            // The maximum is set before the value, so a health value above the old maximum is not
            // clamped.
            Health.maxValue = properties.UnitMaxHealth;
            // When the value would not change, the colorizer is asked directly to refresh its fill
            // color; otherwise the new value is assigned.
            if ((int)Health.value == properties.UnitHealth)
            {
                HealthBarColorizer colorizer = Health.GetComponent<HealthBarColorizer>();
                if (colorizer != null)
                {
                    colorizer.UpdateFillColor();
                }
            }
            else
            {
                Health.value = properties.UnitHealth;
            }
        }

        #endregion
    }
}
