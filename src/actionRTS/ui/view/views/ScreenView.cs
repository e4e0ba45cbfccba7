using System;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.vos;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace com.elroria.actionRTS.ui.view.views
{
    /// <summary>
    /// Base of dialog and panel views. The screen service hands each view the VO it was opened with
    /// (ScreenVO) before the view wakes up, so its mediator can read the properties on register.
    /// A view can fade: FadeIn/FadeOut move CurrentFadeValue towards 1 or 0 over FadeDuration
    /// seconds, applied to a CanvasGroup on the view when there is one.
    /// </summary>
    public abstract class ScreenView : View
    {
        [SerializeField]
        protected float FadeDuration = 0.25f;

        private CanvasGroup canvasGroup;
        private float currentFadeValue = 1f;

        /// <summary>Raised when the properties in ScreenVO were replaced.</summary>
        public event Action PropertiesChanged;

        public AScreenVO ScreenVO { get; set; }

        /// <summary>True while the screen's copy wakes up (its objects' Awake, its mediators' register); the
        /// properties are handed over once the whole copy is awake.</summary>
        public bool IsWaking { get; set; }

        public ScreenIdentifier Identifier
        {
            get { return ScreenVO != null ? ScreenVO.Id : null; }
        }

        public FadeState FadeState { get; private set; }

        public float CurrentFadeValue
        {
            get { return currentFadeValue; }
            set
            {
                currentFadeValue = Mathf.Clamp01(value);
                ApplyFade();
            }
        }

        protected override void Awake()
        {
            canvasGroup = GetComponent<CanvasGroup>();
            base.Awake();
        }

        public virtual void Update()
        {
            if (FadeState == FadeState.None)
            {
                return;
            }

            float step = FadeDuration > 0f ? Time.deltaTime / FadeDuration : 1f;
            float target = FadeState == FadeState.FadeIn ? 1f : 0f;
            CurrentFadeValue = Mathf.MoveTowards(currentFadeValue, target, step);
            if (Mathf.Approximately(currentFadeValue, target))
            {
                FadeState = FadeState.None;
            }
        }

        public void FadeIn()
        {
            FadeState = FadeState.FadeIn;
        }

        public void FadeOut()
        {
            FadeState = FadeState.FadeOut;
        }

        /// <summary>Tells the mediator to read ScreenVO's properties again.</summary>
        public void NotifyPropertiesChanged()
        {
            Action handler = PropertiesChanged;
            if (handler != null)
            {
                handler();
            }
        }

        private void ApplyFade()
        {
            if (canvasGroup != null)
            {
                canvasGroup.alpha = currentFadeValue;
            }
        }
    }
}
