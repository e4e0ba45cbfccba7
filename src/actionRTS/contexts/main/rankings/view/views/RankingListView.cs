/*
 * Scroller delegate that shows a ranking of MaxEntries rows and fetches it page by page. Init
 * creates one ViewData slot per rank, fills the slots from the first page and takes that page's
 * size as the page size. GetCellView raises RequestRankData as the user scrolls near the end of
 * the requested range, and SetEntries writes each reply into the slots by rank. Clear empties the
 * slots and marks the list uninitialised, so the next page rebuilds it through Init.
 */
using System;
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.rankings.vos;
using com.elroria.actionRTS.localization.controller.services.impl;
using com.elroria.actionRTS.localization.view.views;
using EnhancedUI.EnhancedScroller;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.main.rankings.view.views
{
    public class RankingListView : View, IEnhancedScrollerDelegate
    {
        public event Action<int> RequestRankData;
        public int HighlightedPlayerId { get; set; }
        public bool IsInitialized { get; private set; }
        public int MaxEntries { get; private set; }
        /// <summary>
        /// Number of rows before the end of the requested range at which the next page is asked
        /// for.
        /// </summary>
        public int RankThreshold = 3;

        [SerializeField]
        protected RankingListEntryView EntryTemplate;
        [SerializeField]
        protected TextLocalizer ScoreHeader;
        [SerializeField]
        protected EnhancedScroller Scroller;

        /// <summary>
        /// Slots indexed by rank minus one. They are reused across rankings and only grow, while
        /// GetNumberOfCells limits how many are shown.
        /// </summary>
        private readonly EnhancedUI.SmallList<RankingListEntryView.ViewData> viewDatas = new EnhancedUI.SmallList<RankingListEntryView.ViewData>();
        /// <summary>
        /// Start rank of the next page to request, advanced by the page size after each request.
        /// </summary>
        private int lastRequestedRank;
        private int numberOfRanksPerRequest;

        /// <summary>
        /// Keeps the slot objects and their Rank values but wipes their contents; with MaxEntries
        /// at zero, the reload shows no rows.
        /// </summary>
        public void Clear()
        {
            MaxEntries = 0;
            IsInitialized = false;
            for (int i = 0; i < viewDatas.Count; i++)
            {
                EnhancedUI.SmallList<RankingListEntryView.ViewData> vs = viewDatas;
                RankingListEntryView.ViewData v = vs[i];
                v.Reset();
            }
            Scroller.ReloadData();
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            // Requests pages until the visible row is covered. Example: with page size 50 and
            // lastRequestedRank 50, row 47 triggers a request from rank 50, which raises
            // lastRequestedRank to 100. If the first reply had no entries, the page size is 0 and
            // no request is made.
            while (numberOfRanksPerRequest > 0 && dataIndex >= lastRequestedRank - RankThreshold && lastRequestedRank <= MaxEntries)
            {
                Debug.LogFormat("Requesting {0} more entries, from rank {1} to {2}",
                    numberOfRanksPerRequest, lastRequestedRank, lastRequestedRank + numberOfRanksPerRequest);
                OnRequestRankData(lastRequestedRank);
                lastRequestedRank += numberOfRanksPerRequest;
            }

            // Cells come from the scroller's pool built from the template, which Awake
            // deactivated, so each cell is switched on here.
            var cellView = (RankingListEntryView)scroller.GetCellView(EntryTemplate);
            cellView.gameObject.SetActive(true);

            var viewData = viewDatas[dataIndex];
            cellView.name = "Rank " + viewData.Rank;

            cellView.Init(viewData);

            return cellView;
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            return EntryTemplate.Height;
        }

        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            return MaxEntries;
        }

        /// <summary>
        /// Slot i gets rank i + 1, so 200 rows give ranks 1 to 200, and slots left over from a
        /// larger earlier ranking are kept. lastRequestedRank is set after SetEntries to the first
        /// page's count, so with 50 entries the next request starts at 50.
        /// </summary>
        public void Init(int scorePropertyId, int maxEntries, List<PlayerRankingEntryVO> initialEntries)
        {
            ScoreHeader.Text = LocalizationService.Instance.GetNameTextId(scorePropertyId);
            IsInitialized = true;

            MaxEntries = maxEntries;
            numberOfRanksPerRequest = initialEntries.Count;

            while (viewDatas.Count < MaxEntries)
            {
                viewDatas.Add(new RankingListEntryView.ViewData
                {
                    Rank = viewDatas.Count + 1
                });
            }

            SetEntries(initialEntries);

            lastRequestedRank = initialEntries.Count;

            Scroller.ReloadData();
        }

        /// <summary>
        /// An entry of rank r lands in slot r - 1. Ranks below 1 or beyond the slots, such as rank
        /// 201 with 200 slots, are skipped. Visible cells are refreshed only when a written slot
        /// lies between the scroller's current start and end data indexes.
        /// </summary>
        public void SetEntries(List<PlayerRankingEntryVO> additionalEntries)
        {
            bool activeCellViewsNeedUpdate = false;

            foreach (var entryVO in additionalEntries)
            {
                int viewDataIndex = entryVO.Rank - 1;
                if (viewDataIndex < 0 || viewDataIndex >= viewDatas.Count)
                {
                    continue;
                }

                if (viewDataIndex >= Scroller.StartDataIndex && viewDataIndex <= Scroller.EndDataIndex)
                {
                    activeCellViewsNeedUpdate = true;
                }

                RankingListEntryView.ViewData viewData = viewDatas[viewDataIndex];
                viewData.Level = entryVO.Level;
                viewData.PlayerName = entryVO.Name;
                viewData.Score = entryVO.Score;
                viewData.IsHighlighted = (entryVO.PlayerId == HighlightedPlayerId);
            }

            if (activeCellViewsNeedUpdate)
            {
                Scroller.RefreshActiveCellViews();
            }
        }

        protected override void Awake()
        {
            base.Awake();
            EntryTemplate.gameObject.SetActive(false);
            Scroller.Delegate = this;
        }

        private void OnRequestRankData(int startRank)
        {
            if (RequestRankData != null)
            {
                RequestRankData(startRank);
            }
        }
    }
}
