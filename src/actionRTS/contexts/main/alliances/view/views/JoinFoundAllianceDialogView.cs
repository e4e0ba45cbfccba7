/*
 * Connects the join and found alliance dialog's buttons and sub-views to two outgoing events.
 * Found forwards a founding request from the found view, and SearchAlliance carries a trimmed
 * alliance name from the search field. Awake subscribes to every assigned component and OnDestroy
 * unsubscribes the same set; each serialized reference is null-checked, so an unassigned one is
 * skipped. Close and back share one path, GoBackOrClose, which first leaves an open page and only
 * otherwise closes the dialog.
 */
using System;
using com.elroria.actionRTS.contexts.main.alliances.view.signals.network.vos;
using com.elroria.actionRTS.ui.view.views;
using UnityEngine;
using UnityEngine.UI;

namespace com.elroria.actionRTS.contexts.main.alliances.view.views
{
    /// <summary>
    /// Dialog for players without an alliance: the join page (recommended list and a name search)
    /// and the found page. The join page's "found" button opens the found page; back or close on
    /// the found page returns to the join page, on the join page it closes the dialog.
    /// </summary>
    public class JoinFoundAllianceDialogView : DialogScreenView
    {
        /// <summary>
        /// Raised with the found view's VO when that view asks to found an alliance.
        /// </summary>
        public event Action<FoundAllianceVo> Found;

        /// <summary>
        /// Raised with the trimmed search text, which may be empty.
        /// </summary>
        public event Action<string> SearchAlliance;

        [SerializeField]
        public JoinAllianceView JoinView;

        [SerializeField]
        public FoundAllianceView FoundView;

        [SerializeField]
        protected DialogPageGroupView DialogPageGroup;

        [SerializeField]
        protected DialogPageView FoundPage;

        [SerializeField]
        protected InputField SearchInput;

        [SerializeField]
        protected Button SearchButton;

        [SerializeField]
        protected Button CloseButton;

        [SerializeField]
        protected Button BackButton;

        public void ShowFoundPage()
        {
            // Does nothing when the page group or the found page is not assigned.
            if (DialogPageGroup != null && FoundPage != null)
            {
                DialogPageGroup.SetPage(FoundPage);
            }
        }

        public void GoBackOrClose()
        {
            // An open page is left by setting no page, and the dialog closes only when no page is
            // open. For example, on the found page the first press leaves it and a second press
            // closes the dialog.
            if (DialogPageGroup != null && DialogPageGroup.IsPageOpen)
            {
                DialogPageGroup.SetPage(null);
            }
            else
            {
                // The base call is needed because this class overrides OnCloseButtonClicked to
                // call GoBackOrClose, so an unqualified call would recurse without end.
                base.OnCloseButtonClicked();
            }
        }

        protected override void Awake()
        {
            base.Awake();

            if (JoinView != null)
            {
                JoinView.FoundForFree += ShowFoundPage;
                JoinView.ClearSearch += OnClearSearch;
            }
            if (FoundView != null)
            {
                FoundView.Found += OnFound;
            }
            if (SearchButton != null)
            {
                SearchButton.onClick.AddListener(OnSearchClicked);
            }
            if (SearchInput != null)
            {
                // A search runs whenever editing of the field ends, so it can fire without the
                // search button being pressed.
                SearchInput.onEndEdit.AddListener(OnSearch);
            }
            if (CloseButton != null)
            {
                // The close button goes through the override, so like the back button it leaves an
                // open page before it closes the dialog.
                CloseButton.onClick.AddListener(OnCloseButtonClicked);
            }
            if (BackButton != null)
            {
                BackButton.onClick.AddListener(GoBackOrClose);
            }
        }

        protected override void OnDestroy()
        {
            // Every handler added in Awake is removed here under the same null checks.
            base.OnDestroy();

            if (JoinView != null)
            {
                JoinView.FoundForFree -= ShowFoundPage;
                JoinView.ClearSearch -= OnClearSearch;
            }
            if (FoundView != null)
            {
                FoundView.Found -= OnFound;
            }
            if (SearchButton != null)
            {
                SearchButton.onClick.RemoveListener(OnSearchClicked);
            }
            if (SearchInput != null)
            {
                SearchInput.onEndEdit.RemoveListener(OnSearch);
            }
            if (CloseButton != null)
            {
                CloseButton.onClick.RemoveListener(OnCloseButtonClicked);
            }
            if (BackButton != null)
            {
                BackButton.onClick.RemoveListener(GoBackOrClose);
            }
        }

        protected override void OnCloseButtonClicked()
        {
            GoBackOrClose();
        }

        private void OnClearSearch()
        {
            if (SearchInput != null)
            {
                // Clears only the input field and raises no SearchAlliance event.
                SearchInput.text = string.Empty;
            }
        }

        private void OnFound(FoundAllianceVo vo)
        {
            // The delegate is copied to a local before the null check, so a handler removed in
            // between cannot lead to a null call.
            var foundEvent = Found;
            if (foundEvent != null)
            {
                foundEvent(vo);
            }
        }

        private void OnSearchClicked()
        {
            // A missing input field searches for an empty string.
            OnSearch(SearchInput != null ? SearchInput.text : string.Empty);
        }

        private void OnSearch(string allianceName)
        {
            var searchEvent = SearchAlliance;
            if (searchEvent != null)
            {
                // Names are trimmed, so "  Wolves " becomes "Wolves". Null becomes an empty
                // string, so listeners never receive null.
                searchEvent(allianceName != null ? allianceName.Trim() : string.Empty);
            }
        }
    }
}
