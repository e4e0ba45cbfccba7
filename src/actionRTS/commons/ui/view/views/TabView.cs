/*
 * One tab: a button that raises Clicked when tapped, and a content object shown or hidden together
 * with an IsSelected flag on the button's animator. The button listener is added in Awake and
 * removed in OnDestroy, and a group such as TabGroupView decides which tab calls Show.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace com.elroria.actionRTS.commons.ui.view.views
{
    public class TabView : MonoBehaviour
    {
        const string IsSelectedAnimatorParameterName = "IsSelected";

        [SerializeField]
        protected GameObject Content;

        [SerializeField]
        protected Button TabButton;

        public event Action<TabView> Clicked;

        public void Hide()
        {
            this.Content.SetActive(false);
            // The animator is optional; without one, only the content visibility changes.
            if (this.TabButton.animator != null)
                this.TabButton.animator.SetBool(IsSelectedAnimatorParameterName, false);
        }

        public void Show()
        {
            // Making the tab the last sibling draws it above its siblings in the UI hierarchy, so
            // the selected tab overlaps the others.
            this.transform.SetAsLastSibling();
            this.Content.SetActive(true);
            if (this.TabButton.animator != null)
                this.TabButton.animator.SetBool(IsSelectedAnimatorParameterName, true);
        }

        protected virtual void Awake()
        {
            this.TabButton.onClick.AddListener(OnClicked);
        }

        protected virtual void OnDestroy()
        {
            this.TabButton.onClick.RemoveListener(OnClicked);
        }

        void OnClicked()
        {
            var handler = Clicked;
            if (handler != null) { handler(this); }
        }
    }
}
