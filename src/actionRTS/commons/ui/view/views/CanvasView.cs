using strange.extensions.mediation.impl;
using UnityEngine;

namespace com.elroria.actionRTS.commons.ui.view.views
{
    /// <summary>
    /// The scene's UI canvas. Instance is the live one; CanvasRect is its RectTransform, used to
    /// turn world positions into canvas positions. Dialogs and panels are placed on layers below it.
    /// </summary>
    public class CanvasView : View
    {
        public static CanvasView Instance { get; private set; }

        public RectTransform CanvasRect
        {
            get { return transform as RectTransform; }
        }

        public bool IsVisible { get; private set; } = true;

        protected override void Awake()
        {
            Instance = this;
            base.Awake();
        }

        protected override void OnDestroy()
        {
            if (Instance == this)
            {
                Instance = null;
            }
            base.OnDestroy();
        }

        /// <summary>Hides or shows everything on the canvas (debug use).</summary>
        public void ToggleVisibility()
        {
            IsVisible = !IsVisible;
            CanvasGroup group = GetComponent<CanvasGroup>();
            if (group == null)
            {
                group = gameObject.AddComponent<CanvasGroup>();
            }
            group.alpha = IsVisible ? 1f : 0f;
            group.blocksRaycasts = IsVisible;
        }
    }
}
