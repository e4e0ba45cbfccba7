/*
 * Dialog that shows one ranking at a time from the list given to Init, switched by the previous
 * and next buttons or by horizontal swipes. currentRankingIndex is the only selection state, and
 * the RankingType and BracketId getters derive from it. Each switch clears the embedded
 * RankingListView, updates the title, description, rank panel and reset timer, and raises
 * AddMoreEntries(0). When RankingList raises RequestRankData while scrolling, that request is
 * forwarded the same way. Replies come back through AddRankings, which discards pages for anything
 * but the current ranking and bracket.
 */
using System;
using System.Collections.Generic;
using com.elroria.actionRTS.configurations;
using com.elroria.actionRTS.contexts.common.view.mediators.vos;
using com.elroria.actionRTS.contexts.common.view.views;
using com.elroria.actionRTS.contexts.main.rankings.controller.commands.network;
using com.elroria.actionRTS.contexts.main.rankings.enums;
using com.elroria.actionRTS.contexts.main.rankings.vos;
using com.elroria.actionRTS.contexts.main.retentionchests.view.views;
using com.elroria.actionRTS.localization.view.views;
using com.elroria.actionRTS.ui.view.views;
using com.elroria.assetbundle.assetprovider;
using com.elroria.ggLog;
using UnityEngine;
using UnityEngine.UI;

namespace com.elroria.actionRTS.contexts.main.rankings.view.views
{
    public class RankingDialogView : DialogScreenView
    {
        public event Action<int> AddMoreEntries;
        public event Action UpdatePlayerInfo;
        /// <summary>
        /// Bracket id of the shown ranking, or -1 before Init or whenever the index is out of
        /// range.
        /// </summary>
        public int BracketId
        {
            get
            {
                return currentRankingIndex >= 0 && currentRankingIndex < rankings.Count
                    ? rankings[currentRankingIndex].Bracket.Id
                    : -1;
            }
        }

        /// <summary>
        /// Type of the shown ranking, or RankingType.None when nothing is selected.
        /// </summary>
        public RankingType RankingType
        {
            get
            {
                return currentRankingIndex >= 0 && currentRankingIndex < rankings.Count
                    ? rankings[currentRankingIndex].Type
                    : RankingType.None;
            }
        }

        public int ScorePropertyId { get; set; }

        [SerializeField]
        protected Button CloseButton;
        [SerializeField]
        protected Button NextRankingButton;
        [SerializeField]
        protected PlayerInfoView PlayerInfo;
        [SerializeField]
        protected Button PrevRankingButton;
        [SerializeField]
        protected RankingListView RankingList;
        [SerializeField]
        protected TextLocalizer RankingName;
        [SerializeField]
        protected RemainingDurationView ResetRemainingDuration;
        [SerializeField]
        protected SwipeDetector SwipeDetector;
        [SerializeField]
        protected TextLocalizer RankingDescription;

        /// <summary>
        /// Upper bound on list rows: a ranking reporting 1000 entries gets 200 rows, while one
        /// reporting 35 gets 35.
        /// </summary>
        public int RankingListEntriesCap = 200;

        private IList<RankingVO> rankings;
        /// <summary>
        /// -1 means nothing is selected yet, which keeps the first ChangeRanking(0) from being
        /// skipped by its same-index check.
        /// </summary>
        private int currentRankingIndex = -1;

        /// <summary>
        /// The first accepted page after a ranking switch sizes and fills the list, because Clear
        /// reset IsInitialized; later pages are merged into existing rows by rank. A page for
        /// another type or bracket is logged and ignored, for example a slow weekly reply arriving
        /// after the user swiped to the daily ranking.
        /// </summary>
        public void AddRankings(RankingType rankingType, int bracketId, int rankingSize, List<PlayerRankingEntryVO> entries)
        {
            if (rankingType != RankingType)
            {
                GGLog.LogWarning("Won't add rankings for ranking which is not the current one: " + rankingType, LogMessageType.UserInterface);
                return;
            }

            if (bracketId != BracketId)
            {
                GGLog.LogWarning("Won't add rankings for ranking bracket which is not the current one: " + bracketId, LogMessageType.UserInterface);
                return;
            }

            if (!RankingList.IsInitialized)
            {
                int rankingEntriesCount = Math.Min(rankingSize, RankingListEntriesCap);
                RankingList.Init(ScorePropertyId, rankingEntriesCount, entries);
            }
            else
            {
                RankingList.SetEntries(entries);
            }
        }

        /// <summary>
        /// Must run before the view is used, because the getters, ChangeRanking and the page
        /// handlers all read rankings. availableRankings needs at least one element, since
        /// ChangeRanking(0) indexes the first one. The player panel gets a placeholder carrying
        /// only the score property until the own-player reply arrives through SetPlayerInfo.
        /// </summary>
        public void Init(int playerId, int scorePropertyId, IList<RankingVO> availableRankings)
        {
            ScorePropertyId = scorePropertyId;
            rankings = availableRankings;

            PrevRankingButton.onClick.AddListener(OnShowPrevRanking);
            NextRankingButton.onClick.AddListener(OnShowNextRanking);
            CloseButton.onClick.AddListener(() => { CloseButtonClicked(); });

            RankingList.HighlightedPlayerId = playerId;
            ChangeRanking(0);
            OnUpdatePlayerInfo();
            SetPlayerInfo(new PlayerInfoVO
            {
                ScorePropertyId = RankingUtility.GetScorePropertyId(RankingType)
            });
        }

        public void SetPlayerInfo(PlayerInfoVO playerInfo)
        {
            PlayerInfo.Init(playerInfo);
        }

        /// <summary>
        /// resetTime is read on the Time.realtimeSinceStartup clock: with resetTime 500 and 380
        /// seconds since startup, 120 seconds remain. A value of 0 hides the timer, and a dialog
        /// without a timer ignores the call.
        /// </summary>
        public void SetResetTime(long resetTime)
        {
            if (ResetRemainingDuration == null)
            {
                return;
            }
            
            if (resetTime != 0)
            {
                ResetRemainingDuration.gameObject.SetActive(true);
                ResetRemainingDuration.SetRemainingDuration(resetTime - Time.realtimeSinceStartup);
            }
            else
            {
                ResetRemainingDuration.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// The icons configuration arrives through a callback, and the player panel gets it
        /// whenever that callback runs.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            RankingList.RequestRankData += OnListRequestRankData;
            SwipeDetector.SwipeDetected += OnSwipe;

            AssetProvider.Instance.GetAsset<IconsConfiguration>("IconsConfiguration", (config) => {
                PlayerInfo.IconsConfiguration = config;
            });
        }

        /// <summary>
        /// This is where the view raises AddMoreEntries to ask for ranking pages; startRank 0 means
        /// the first page.
        /// </summary>
        protected virtual void OnAddMoreEntries(int startRank)
        {
            if (AddMoreEntries != null)
            {
                AddMoreEntries(startRank);
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            RankingList.RequestRankData -= OnListRequestRankData;
            SwipeDetector.SwipeDetected -= OnSwipe;
        }

        /// <summary>
        /// Steps run in a set order. The list is cleared first. The previous type is captured
        /// before the index changes, so the final comparison can tell whether the own-player entry
        /// must be fetched again. The page request comes after the new index is set, so it carries
        /// the new type and bracket.
        /// </summary>
        private void ChangeRanking(int newRankingIndex)
        {
            if (newRankingIndex == currentRankingIndex)
            {
                return;
            }

            var oldRankingType = RankingType;

            RankingList.Clear();
            currentRankingIndex = newRankingIndex;

            // With three rankings, index 0 hides the previous button and index 2 hides the next
            // button.
            PrevRankingButton.gameObject.SetActive(currentRankingIndex > 0);
            NextRankingButton.gameObject.SetActive(currentRankingIndex < rankings.Count - 1);

            var currentRanking = rankings[currentRankingIndex];

            if (currentRanking.Type == RankingType.AlliancePointEvent)
            {
                RankingDescription.Text = "ranking_personalRanking_bracketAll";

            }
            else
            {
                RankingDescription.Text = "ranking_personalRanking_bracketLevelRange";

            }

            UpdateRankingName(currentRanking);

            // Daily, weekly and alliance point events hide the overall-rank display in the player
            // panel; other types show it.
            switch (currentRanking.Type)
            {
                case RankingType.DailyMightPoints:
                case RankingType.WeeklyMightPoints:
                case RankingType.AlliancePointEvent:
                    PlayerInfo.ShowRankAll(false);
                    break;
                default:
                    PlayerInfo.ShowRankAll(true);
                    break;
            }

            SetResetTime(currentRanking.ResetTime);

            OnAddMoreEntries(0);

            // Moving between two brackets of the same type keeps the player panel; only a type
            // change requests it again.
            if (oldRankingType != RankingType)
            {
                OnUpdatePlayerInfo();
            }
        }

        private void OnListRequestRankData(int startRank)
        {
            OnAddMoreEntries(startRank);
        }

        private void OnShowNextRanking()
        {
            int index = currentRankingIndex + 1;

            if (index >= rankings.Count)
            {
                return;
            }

            ChangeRanking(index);
        }

        private void OnShowPrevRanking()
        {
            int index = currentRankingIndex - 1;

            if (index < 0)
            {
                return;
            }

            ChangeRanking(index);
        }

        /// <summary>
        /// Swiping left moves to the next ranking and swiping right to the previous one; any other
        /// direction is ignored.
        /// </summary>
        private void OnSwipe(SwipeDetector sender, SwipeDirection direction)
        {
            if (direction == SwipeDirection.Left)
            {
                OnShowNextRanking();
            }
            else if (direction == SwipeDirection.Right)
            {
                OnShowPrevRanking();
            }
        }

        private void OnUpdatePlayerInfo()
        {
            if (UpdatePlayerInfo != null)
            {
                UpdatePlayerInfo();
            }
        }

        /// <summary>
        /// PvP rankings are titled by bracket, with the level limits substituted for a Step
        /// bracket. The event types get fixed titles, and a type not listed here keeps the previous
        /// title.
        /// </summary>
        private void UpdateRankingName(RankingVO ranking)
        {
            switch (ranking.Type)
            {
                case RankingType.PvpPoints:
                    switch (ranking.Bracket.Type)
                    {
                        case RankingBracketVO.BracketType.All:
                            RankingName.Text = "ranking_basic_bracketAll";
                            break;
                        case RankingBracketVO.BracketType.Step:
                            RankingName.Text = "ranking_basic_bracketLevelRange";
                            RankingName.AddReplacement("{MINLEVEL}", Core.Localization.Localize.Number(ranking.Bracket.MinPlayerLevel, 0));
                            RankingName.AddReplacement("{MAXLEVEL}", Core.Localization.Localize.Number(ranking.Bracket.MaxPlayerLevel, 0));
                            break;
                        default:
                            RankingName.Text = string.Empty;
                            break;
                    }
                    break;

                case RankingType.DailyMightPoints:
                    RankingName.Text = "event_pointEventDaily_name";
                    break;

                case RankingType.WeeklyMightPoints:
                    RankingName.Text = "event_pointEventWeekly_name";
                    break;

                case RankingType.AlliancePointEvent:
                    RankingName.Text = "event_pointEventAlliance_name";
                    break;
            }
        }
    }
}
