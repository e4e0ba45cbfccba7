/*
 * Shows the list of alliances the player can join. It starts in the loading state. SetAlliances
 * then shows either the empty-result container or the suggestions, cut to the first ShortListCount
 * entries with a show-more button when the list is longer. ShowMore replaces that short list with
 * the full list, without the recommended mark. SearchAllianceNotFound hides the list and the
 * show-more button and shows the not-found panel until the next SetAlliances. Clicks on an
 * alliance, the found button and the clear-search button are passed on as JoinAlliance,
 * FoundForFree and ClearSearch.
 */
#region

using System;
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.alliances.vos;
using UnityEngine;
using UnityEngine.UI;

#endregion

namespace com.elroria.actionRTS.contexts.main.alliances.view.views
{
    public class JoinAllianceView : MonoBehaviour
    {
        /// <summary>
        /// Example: with 12 alliances and the default of 8, the first 8 are shown and the show-more
        /// button stays visible; with 8 or fewer, all are shown and the button is hidden.
        /// </summary>
        [SerializeField]
        [Tooltip("Number of alliances shown in short list")]
        protected int ShortListCount = 8;
        [SerializeField]
        protected AllianceListView AllianceList;
        [SerializeField]
        protected Button FoundAllianceButton;
        [SerializeField]
        protected GameObject LoadingContainer;
        [SerializeField]
        protected GameObject NoAllianceFoundContainer;
		[SerializeField]
		protected GameObject SearchAllianceNotFoundl;
        [SerializeField]
        protected Button ClearSearchButton;
        [SerializeField]
        protected Button ShowMoreButton;
        [SerializeField]
        protected GameObject SuggestionsContainer;
        /// <summary>
        /// Holds the full list from the last SetAlliances, so ShowMore can display every entry and
        /// not only the short list.
        /// </summary>
        private List<AllianceEntryVO> recommendedAlliances;

        public event Action<AllianceEntryVO> JoinAlliance;
        public event Action FoundForFree;
        public event Action ClearSearch;

		public void SearchAllianceNotFound()
		{
			AllianceList.gameObject.SetActive(false);
			ShowMoreButton.gameObject.SetActive(false);
			SearchAllianceNotFoundl.SetActive(true);
		}

        /// <summary>
        /// First undoes the visibility set by SearchAllianceNotFound, then decides what to show. A
        /// null or empty list shows the no-alliance container and hides the suggestions.
        /// </summary>
        public void SetAlliances(List<AllianceEntryVO> alliances, bool markFirstEntryAsRecommended = true)
        {
			AllianceList.gameObject.SetActive(true);
            ShowMoreButton.gameObject.SetActive(true);
			SearchAllianceNotFoundl.SetActive(false);
			 
            recommendedAlliances = alliances;

            LoadingContainer.SetActive(false);
            if (alliances == null || alliances.Count == 0)
            {
                NoAllianceFoundContainer.SetActive(true);
                SuggestionsContainer.SetActive(false);
            }
            else
            {
                NoAllianceFoundContainer.SetActive(false);
                SuggestionsContainer.SetActive(true);

                if (recommendedAlliances.Count > ShortListCount)
                {
                    // GetRange builds a new list of the first ShortListCount entries, while
                    // recommendedAlliances keeps the full list.
                    AllianceList.Init(recommendedAlliances.GetRange(0, ShortListCount), markFirstEntryAsRecommended);
                    ShowMoreButton.gameObject.SetActive(true);
                }
                else
                {
                    AllianceList.Init(recommendedAlliances, markFirstEntryAsRecommended);
                    ShowMoreButton.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Starts with only the loading container visible among the three state containers;
        /// SetAlliances hides it.
        /// </summary>
        protected void Awake()
        {
            AllianceList.AllianceClicked += OnAllianceClicked;
            FoundAllianceButton.onClick.AddListener(OnFoundForFree);
            ShowMoreButton.onClick.AddListener(OnShowMore);
            ClearSearchButton.onClick.AddListener(OnClearSearch);

            LoadingContainer.SetActive(true);
            SuggestionsContainer.SetActive(false);
            NoAllianceFoundContainer.SetActive(false);
        }

        protected void OnDestroy()
        {
            AllianceList.AllianceClicked -= OnAllianceClicked;
            FoundAllianceButton.onClick.RemoveListener(OnFoundForFree);
            ShowMoreButton.onClick.RemoveListener(OnShowMore);
            ClearSearchButton.onClick.RemoveListener(OnClearSearch);
        }

        private void OnClearSearch() 
        {
            var eventHandler = ClearSearch;
            if (eventHandler != null)
            {
                eventHandler();
            }
        }

        private void OnAllianceClicked(AllianceEntryVO alliance)
        {
            OnJoinAlliance(alliance);
        }

        private void OnFoundForFree()
        {
            var eventHandler = FoundForFree;
            if (eventHandler != null)
            {
                eventHandler();
            }
        }

        private void OnJoinAlliance(AllianceEntryVO alliance)
        {
            var eventHandler = JoinAlliance;
            if (eventHandler != null)
            {
                eventHandler(alliance);
            }
        }

        /// <summary>
        /// Shows every stored alliance with no entry marked as recommended, whatever
        /// markFirstEntryAsRecommended was on the last SetAlliances.
        /// </summary>
        private void OnShowMore()
        {
            AllianceList.Init(recommendedAlliances, false);
            ShowMoreButton.gameObject.SetActive(false);
        }
    }
}
