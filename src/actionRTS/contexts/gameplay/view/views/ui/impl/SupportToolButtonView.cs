/*
 * A button for one support tool in the battle HUD. Awake requests the images configuration from
 * the asset provider through a callback. SetProperties fills the icon, cost, cost colour and
 * currency icon, but sets the icon only if that configuration has already arrived. SetCallback
 * replaces any earlier click handler with one that plays a tap sound and passes this view on.
 * Highlight and Unhighlight fire the button's pressed or normal animator trigger and set the
 * IsSelected bool.
 */
using UnityEngine.Events;
using com.elroria.actionRTS.audio;
using com.elroria.actionRTS.audio.enums;
using com.elroria.actionRTS.configurations;
using com.elroria.actionRTS.contexts.gameplay.view.mediators.ui.vos;
using com.elroria.actionRTS.localization.view.views;
using com.elroria.assetbundle.assetprovider;
using UnityEngine;
using UnityEngine.UI;

namespace com.elroria.actionRTS.contexts.gameplay.view.views.ui.impl
{
    public class SupportToolButtonView : strange.extensions.mediation.impl.View
    {
        protected override void Awake()
        {
            base.Awake();
            AssetProvider.Instance.GetAsset<ImagesConfiguration>("ImagesConfiguration", config =>
            {
                imagesConfiguration = config;
            });
        }

        public void SetCallback(UnityAction<SupportToolButtonView> onClick)
        {
            // Clearing the runtime listeners first means repeated calls leave exactly one handler,
            // not a growing stack.
            Button.onClick.RemoveAllListeners();
            Button.onClick.AddListener(() =>
            {
                AudioManager.Instance.Play(AudioClipEnum.SFX_GUI_GeneralTapUnitSelect);
                // A null callback still plays the tap sound.
                if (onClick != null)
                {
                    onClick(this);
                }
            });
        }

        public void SetProperties(SupportToolPropertiesVO properties)
        {
            SupportToolId = properties.SupportToolId;
            // If the configuration has not arrived yet, the icon keeps its previous sprite until a
            // later SetProperties call.
            if (imagesConfiguration != null)
            {
                Icon.sprite = imagesConfiguration.SupportToolSprites.GetSprite(properties.AssetName);
            }
            Cost.Value = properties.NextUseCost;
            // With the default colours, the cost is white when affordable and red otherwise.
            Cost.TextObject.color = properties.IsEnoughResources ? EnoughResourcesColor : NotEnoughResourcesColor;
            ResourceIcon.sprite = properties.IsHardCurrencyCost ? HardCurrencySprite : SupportPointsSprite;
        }

        public void Highlight()
        {
            // Skipped when the button is not interactable or the animator is missing or not
            // initialized, so a disabled button never changes its animation state.
            if (Button.interactable && Animator != null && Animator.isInitialized) {
                Animator.SetTrigger(Button.animationTriggers.pressedTrigger);
                Animator.SetBool(IsSelectedHash, true);
            }
        }

        public void Unhighlight()
        {
            if (Button.interactable && Animator != null && Animator.isInitialized)
            {
                Animator.SetTrigger(Button.animationTriggers.normalTrigger);
                Animator.SetBool(IsSelectedHash, false);
            }
        }

        public int SupportToolId { get; private set; }

        [SerializeField]
        protected Animator Animator;

        [SerializeField]
        protected Button Button;

        [SerializeField]
        protected Image Icon;

        [SerializeField]
        protected Image ResourceIcon;

        [SerializeField]
        protected Sprite SupportPointsSprite;

        [SerializeField]
        protected Sprite HardCurrencySprite;

        [SerializeField]
        protected NumberLocalizer Cost;

        [SerializeField]
        protected Color EnoughResourcesColor = Color.white;

        [SerializeField]
        protected Color NotEnoughResourcesColor = Color.red;

        private ImagesConfiguration imagesConfiguration;

        /// <summary>
        /// The parameter hash is computed once per instance and reused by both highlight methods.
        /// </summary>
        private readonly int IsSelectedHash = Animator.StringToHash("IsSelected");
    }
}
