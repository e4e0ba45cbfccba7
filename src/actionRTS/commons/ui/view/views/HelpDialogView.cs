/*
 * Shows a help dialog whose pages are child objects in HelpPagesList, addressed by 1-based page
 * numbers that match HelpDialogContent. Init hides every page and then picks one of two layouts:
 * teaching, with a single Okay button and no page flipping, or browsing, with a Back button and a
 * PageFlipView. It then reports the starting page through the page-changed callback. Init itself
 * makes no page visible; only ShowHelpPage does that. Both buttons close the dialog and then run
 * the one action stored by TriggerAfterClosing. Awake publishes the view through the static
 * Instance, and OnDestroy clears it.
 */
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.localization.view.views;
using com.elroria.actionRTS.ui.view.views;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace com.elroria.actionRTS.commons.ui.view.views
{
    public class HelpDialogView : DialogScreenView
    {
        public enum HelpDialogContent
        {
            /// <summary>
            /// Numbering starts at 1 because ShowHelpPage subtracts one to index HelpPagesList, so
            /// TowerRanges maps to the first list entry.
            /// </summary>
            TowerRanges = 1,
            TowerTypes,
            TowerTypeAir,
            TowerTypeGround,
            PvPTowers,
            PvPDefenseCover,
            PvPDefenseGaps
        }

        public enum HelpTrigger
        {
            Undefined,
            Teaching,
            DefeatDialog,
            MainMenuButton,
            BattleHudButton,
            TeachingStage4,
            TeachingStage5,
            TeachingStage7,
            TeachingStage8,
            TeachingStage10
        }

        /// <summary>
        /// Set in Awake and reset to null in OnDestroy, so it is null whenever no dialog exists.
        /// </summary>
        public static HelpDialogView Instance { get; private set; }

        [SerializeField]
        protected Button BackButton;

        [SerializeField]
        protected Button OkayButton;

        [SerializeField]
        protected TextLocalizer HeaderText;

        [SerializeField]
        protected PageFlipView PageFlip;

        [SerializeField]
        protected List<HelpDialogContentView> HelpPagesList;

        private HelpDialogContentView _currentHelpPage;
        private bool _isTeaching;
        private Action _closeCallback;
        private UnityAction<int> _onPageChangedCallback;

        public void Init(HelpDialogPropertiesVO properties, UnityAction<int> onPageChangedCallback)
        {
            for (int i = 0; i < HelpPagesList.Count; i++)
            {
                HelpPagesList[i].gameObject.SetActive(false);
            }

            this._onPageChangedCallback = onPageChangedCallback;
            this._isTeaching = properties.IsTeaching;

            if (this._isTeaching)
            {
                BackButton.gameObject.SetActive(false);
                PageFlip.gameObject.SetActive(false);
            }
            else
            {
                OkayButton.gameObject.SetActive(false);

                // A MaxPageIndexShown of -1 allows every page; any other value is clamped to the
                // list size, e.g. 10 with 7 pages gives 7, while 3 gives 3.
                PageFlip.Init(new PageFlipPropertiesVO()
                {
                    InitialPage = (int)properties.ContentPage,
                    MaxPage = properties.MaxPageIndexShown == -1 ? HelpPagesList.Count : Math.Min(properties.MaxPageIndexShown, HelpPagesList.Count),
                    ResetWhenExceedBoundary = false
                });
                this.PageFlip.PageChanged += OnPageChanged;
            }

            // Reports the initial page once in both layouts, since no flip event happens at
            // startup; e.g. a ContentPage of TowerTypes reports 2.
            this.OnPageChanged((int)properties.ContentPage);
        }

        public void TriggerAfterClosing(Action action)
        {
            // Only one action is kept, so a later call replaces the earlier one.
            this._closeCallback = action;
        }

        protected override void Awake()
        {
            base.Awake();

            this.OkayButton.onClick.AddListener(this.OnOkayButtonClicked);
            this.BackButton.onClick.AddListener(this.OnOkayButtonClicked);

            Instance = this;
        }


        protected override void OnDestroy()
        {
            Instance = null;

            base.OnDestroy();

            this.OkayButton.onClick.RemoveListener(this.OnOkayButtonClicked);
            this.BackButton.onClick.RemoveListener(this.OnOkayButtonClicked);
            this.PageFlip.PageChanged -= OnPageChanged;
            this.PageFlip.Destroy();
        }

        protected void OnPageChanged(int newPageIndex)
        {
            this._onPageChangedCallback(newPageIndex);
        }

        public void ShowHelpPage(int pageIndex)
        {
            if (_currentHelpPage)
            {
                _currentHelpPage.gameObject.SetActive(false);
            }

            // pageIndex is 1-based, so 2 selects HelpPagesList[1]; 0 or a value above the list
            // count is out of range.
            _currentHelpPage = HelpPagesList[pageIndex - 1];

            if (this._isTeaching)
            {
                // In teaching mode the page's own title text moves into the dialog header, and the
                // page's title object is hidden so it does not appear twice.
                HeaderText.Text = _currentHelpPage.TextLocalizer.Text;
                _currentHelpPage.TextLocalizer.gameObject.SetActive(false);
            }

            _currentHelpPage.gameObject.SetActive(true);
        }

        protected void OnOkayButtonClicked()
        {
            // The dialog closes first, then the stored action runs if one was given.
            this.CloseButtonClicked();

            if (_closeCallback != null)
            {
                _closeCallback();
            }
        }
    }
}
