/*
 * Shows a clickable point event counter: Init hides the whole object for a count of zero or less
 * and otherwise shows the number, and a button click raises Clicked for a listener.
 */
using System;
using com.elroria.actionRTS.localization.view.views;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace com.elroria.actionRTS.contexts.main.pointevents.view.views
{
    public class PointEventIconView : View
    {
        [SerializeField]
        protected Button Button;
        [SerializeField]
        protected NumberLocalizer EventCounter;

        public event Action Clicked;

        /// <summary>
        /// Hiding deactivates this GameObject itself, so only a later Init with a positive count
        /// brings it back.
        /// </summary>
        public void Init(int count)
        {
            if (count <= 0)
            {
                SetVisible(false);
            }
            else
            {
                EventCounter.Value = count;
                SetVisible(true);
            }
        }

        #region systemevents
        protected override void Awake()
        {
            base.Awake();
            Button.onClick.AddListener(OnClicked);
        }

        protected virtual void OnClicked()
        {
            var handler = Clicked;
            if (handler != null)
            {
                handler();
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            Button.onClick.RemoveListener(OnClicked);
        }
        #endregion

        private void SetVisible(bool isVisible)
        {
            gameObject.SetActive(isVisible);

        }
    }
}
