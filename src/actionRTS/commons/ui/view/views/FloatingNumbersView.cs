/*
 * Drives one floating number. Init picks the positive or negative text child, writes the value
 * into its NumberLocalizer, shows an icon if one is given and computes a vertical stacking offset.
 * Every frame, Update projects the target world position into canvas space, lifts it by the fixed,
 * per-number and stacking offsets, and after DisplayDuration plays the matching fade-out
 * animation. When animator layer 0 reaches the done state, the object deactivates itself, which is
 * the signal the panel's cleanup looks for. Update does nothing until Init has set the value
 * object.
 */
using com.elroria.actionRTS.commons.constants;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.localization.view.views;
using com.elroria.actionRTS.utils.helpers;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace com.elroria.actionRTS.commons.ui.view.views
{
    public class FloatingNumbersView : View
    {
        /// <summary>
        /// In seconds; compared against the time summed from Time.deltaTime in Update.
        /// </summary>
        [SerializeField]
        protected double DisplayDuration = 0.5;
        /// <summary>
        /// Canvas units added to the projected y position every frame.
        /// </summary>
        [SerializeField]
        protected int VerticalOffset = 200;
        [SerializeField]
        protected Animator animator;
        [SerializeField]
        protected GameObject Container;
        [SerializeField]
        protected Text FloatingNumberTextPositive;
        [SerializeField]
        protected Text FloatingNumberTextNegative;
        /// <summary>
        /// Hashed once per instance. AnimHashDone is compared with the current state of layer 0,
        /// and the fade-out hashes are passed to Animator.Play.
        /// </summary>
        private readonly int AnimHashDone = Animator.StringToHash("FloatingNumbersDone");
        private readonly int AnimHashFadeIn = Animator.StringToHash("FloatingNumbersIn");
        private readonly int AnimHashFadeOutPositive = Animator.StringToHash("FloatingNumbersPositiveOut");
        private readonly int AnimHashFadeOutNegative = Animator.StringToHash("FloatingNumbersNegativeOut");
        private Image currentIcon;
        private Text currentlyActiveText;
        public FloatingNumberVO floatingNumberVO;
        private RectTransform rectTransform;
        private double currDisplayDuration;
        private float yOffset;

        public void Init(FloatingNumberVO fnvo, Sprite iconSprite, int visibleFloatingNumbersCount = 0)
        {
            yOffset = 0;
            currDisplayDuration = 0;
            rectTransform = GetComponent<RectTransform>();
            floatingNumberVO = fnvo;

            FloatingNumberTextPositive.gameObject.SetActive(floatingNumberVO.Type == FloatingNumberType.Positive);
            FloatingNumberTextNegative.gameObject.SetActive(floatingNumberVO.Type == FloatingNumberType.Negative);
            // Negative selects the negative text; every other type falls back to the positive one.
            currentlyActiveText = floatingNumberVO.Type == FloatingNumberType.Negative ? FloatingNumberTextNegative : FloatingNumberTextPositive;

            // Each earlier visible number at the same target raises this one by half the text
            // height. For example, a 40-unit-high text with a count of 3 gets a yOffset of 60.
            yOffset = visibleFloatingNumbersCount * (currentlyActiveText.rectTransform.rect.height / 2);

            if (currentlyActiveText != null)
            {
                var value = floatingNumberVO.Value;

                if (floatingNumberVO.Type == FloatingNumberType.Negative)
                {
                    // Negative-type values are negated before display, so a stored 25 is shown
                    // through the localizer as -25.
                    value = -value;
                }

                currentlyActiveText.gameObject.GetComponent<NumberLocalizer>().Value = value;
            }

            // The icon is looked up as a child named Icon under the active text, so each text
            // variant carries its own icon.
            var icon = currentlyActiveText.gameObject.transform.Find("Icon");
            if (icon != null)
            {
                currentIcon = icon.gameObject.GetComponent<Image>();
                if (currentIcon != null)
                {
                    // Shown only when a sprite was resolved and the icon type is not None.
                    currentIcon.gameObject.SetActive(iconSprite != null && !(floatingNumberVO.Icon == FloatingNumberIcon.None));

                    if (iconSprite != null)
                    {
                        currentIcon.sprite = iconSprite;
                    }
                }
            }
        }

        protected void Update()
        {
            if (floatingNumberVO == null)
            {
                return;
            }

            currDisplayDuration += Time.deltaTime;

            if (CanvasView.Instance != null)
            {
                // Re-projected every frame so the number follows its target as the camera moves.
                // Positioning is skipped while no CanvasView instance exists.
                var positionInCanvas = CameraHelper.WorldspacePositionInCanvasSpace(Camera.main, floatingNumberVO.TargetPosition, CanvasView.Instance.CanvasRect);

                positionInCanvas.y += VerticalOffset + floatingNumberVO.AdditionalOffset + yOffset;

                // update position
                if (rectTransform != null)
                {
                    rectTransform.anchoredPosition = positionInCanvas;
                }
            }

            // center the text when no icon is displayed
            if (floatingNumberVO.Icon == FloatingNumberIcon.None)
            {
                currentlyActiveText.rectTransform.anchoredPosition = Vector2.zero;
            }

            if (currDisplayDuration >= DisplayDuration)
            {
                // Positive uses the positive fade-out; every other type uses the negative one.
                TriggerAnimation(floatingNumberVO.Type == FloatingNumberType.Positive ? AnimHashFadeOutPositive : AnimHashFadeOutNegative);
            }

            if (animator != null)
            {
                // Only layer 0 is checked, and deactivating here marks the view for destruction by
                // the panel's cleanup.
                if (animator.GetCurrentAnimatorStateInfo(0).shortNameHash == AnimHashDone)
                {
                    gameObject.SetActive(false);
                }
            }
        }

        private void TriggerAnimation(int animationHash)
        {
            if (animator != null)
            {
                animator.Play(animationHash);
            }
        }
    }
}
