/*
 * Drives the point event dialog. Init reads a properties VO and picks one of two layouts: the
 * alliance layout with the tabs hidden, or the daily and weekly tabs drawn through SelectTab.
 * FillDataWithEvent then loads the chosen event's points, timer and reward lists. A tab click
 * repeats the select and fill steps and then raises TabSwitched, and the buttons raise ShowMe,
 * ShowRanking and AllianceClicked for a listener to handle. As the two RewardsViews create items,
 * their callbacks look up the matching reward by index in the lists cached by the last fill, while
 * SetCurrentRank pushes a rank to rank items already created. Init must run before tab clicks or
 * item callbacks because they read the events dictionary and the reward lists it sets, and an
 * expiring timer closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using com.elroria.actionRTS.contexts.main.pointevents.view.mediators.vos;
using com.elroria.actionRTS.contexts.main.retentionchests.view.views;
using com.elroria.actionRTS.localization.view.views;
using com.elroria.actionRTS.ui.view.views;
using UnityEngine;
using UnityEngine.UI;

namespace com.elroria.actionRTS.contexts.main.pointevents.view.views
{
    public class PointEventDialogView : DialogScreenView
    {
        /// <summary>
        /// These ids are compared with SelectedPointEventTypeId and looked up as keys in the events
        /// dictionary; the alliance id switches Init to the layout without tabs, and the other two
        /// decide which tab SelectTab draws.
        /// </summary>
        private const int DAILY_EVENT_ID = 130000001;
        private const int WEEKLY_EVENT_ID = 130000002;
        private const int ALLIANCE_EVENT_ID = 130000003;

        [SerializeField]
        protected Button CloseButton;
        [SerializeField]
        protected NumberLocalizer CurrentRank;
        [SerializeField]
        protected NumberLocalizer EarnedPoints;
        [SerializeField]
        protected TextLocalizer ObjectiveDescription;
        [SerializeField]
        protected NumberLocalizer ObjectiveRewardedPoints;
        [SerializeField]
        protected RewardsView PointRewards;
        [SerializeField]
        protected Button RankingButton;
        [SerializeField]
        protected RewardsView RankRewards;
        [SerializeField]
        protected RemainingDurationView RemainingDuration;
        [SerializeField]
        protected Button ShowMeButton;
        [SerializeField, Header("Alliance Event Only")]
        protected GameObject NoAllianceGroup;
        [SerializeField, Header("Tabs functionality")]
        protected GameObject Tabs;
        [SerializeField]
        protected GameObject TabWeeklyOn;
        [SerializeField]
        protected GameObject TabWeeklyOff;
        [SerializeField]
        protected GameObject TabDailayOn;
        [SerializeField]
        protected GameObject TabDailyOff;
        [SerializeField]
        protected TextLocalizer TabWeeklyText;
        [SerializeField]
        protected Image TabWeeklyLock;
        [SerializeField]
        protected TextLocalizer TabDailayText;
        [SerializeField]
        protected Image TabDailyLock;
        [SerializeField]
        protected Button DailyTabButton;
        [SerializeField]
        protected Button WeeklyTabButton;
        [SerializeField, Header("Content")]
        protected Image DailyImage;
        [SerializeField]
        protected Image WeeklyImage;
        [SerializeField]
        protected Image AllianceImage;
        [SerializeField]
        protected TextLocalizer Description;
        [SerializeField]
        protected Button AllianceButton;

        /// <summary>
        /// Holds the points of the event last passed to FillDataWithEvent; each point reward item
        /// compares its required points against this value when it is created.
        /// </summary>
        private long earnedMightPoints;
        /// <summary>
        /// Holds the type id sent with ShowRanking. SelectTab sets it, or the alliance branch of
        /// Init sets it directly, because SelectTab has no alliance case.
        /// </summary>
        private int currentSelectedType;
        /// <summary>
        /// The objective from Init; its ConditionType and TargetId are the arguments of ShowMe.
        /// </summary>
        private PointEventObjectiveVO objective;
        /// <summary>
        /// Reward lists of the last filled event, read through the rewardIndex that the RewardsView
        /// callbacks pass; the index lines up because the lists handed to RewardsView.Init are
        /// projected from these in the same order.
        /// </summary>
        private List<PointEventRewardVO> pointRewards;
        private List<PointEventRewardVO> rankRewards;
        private Dictionary<int, PointEventTypeVO> events;
        /// <summary>
        /// The properties object from Init, kept so that OnShowRanking can write the currently
        /// selected type back into it.
        /// </summary>
        private PointEventDialogPropertiesVO propertiesTemp;

        public event Action<ConditionType, int> ShowMe;
        public event Action AllianceClicked;
        public event Action<int> ShowRanking;
        public event Action<int> TabSwitched;

        public void Init(PointEventDialogPropertiesVO properties)
        {
            propertiesTemp = properties;
            objective = properties.Objective;
            ObjectiveDescription.LoadFromVO(properties.Description);
            ObjectiveRewardedPoints.Value = properties.Objective.RewardedPoints;
            ShowMeButton.gameObject.SetActive(properties.Objective.HasShowMe);

            events = properties.Events;

            // If Events lacks the selected id, nothing below runs: tabs, images, rewards and timer
            // keep their earlier state and currentSelectedType stays as it was.
            PointEventTypeVO eventTypeVo;
            if (properties.Events.TryGetValue(properties.SelectedPointEventTypeId, out eventTypeVo))
            {
                if (properties.SelectedPointEventTypeId == ALLIANCE_EVENT_ID)
                {
                    Tabs.SetActive(false);
                    DailyImage.gameObject.SetActive(false);
                    WeeklyImage.gameObject.SetActive(false);
                    AllianceImage.gameObject.SetActive(true);
                    Description.Text = "event_pointEvent_dialog_description_alliance";
                    NoAllianceGroup.SetActive(!properties.IsInAlliance);
                    // Set here because SelectTab handles only the daily and weekly ids.
                    currentSelectedType = properties.SelectedPointEventTypeId;
                }
                else
                {
                    Tabs.SetActive(true);
                    NoAllianceGroup.SetActive(false);
                    // SelectTab also records the id in currentSelectedType, which ShowRanking
                    // later reports.
                    SelectTab(properties.SelectedPointEventTypeId);
                }
                FillDataWithEvent(eventTypeVo);
            }
        }

        private void FillDataWithEvent(PointEventTypeVO eventTypeVo)
        {
            // This field, pointRewards and rankRewards are assigned before the RewardsView Init
            // calls, so item callbacks read this event's data and not the previously shown tab's.
            earnedMightPoints = eventTypeVo.EarnedMightPoints;
            // Remaining time is FinishTime minus the current Time.realtimeSinceStartup, so
            // FinishTime has to be on that clock; for example 5000 at 4400 seconds since startup
            // gives 600 seconds.
            RemainingDuration.SetRemainingDuration(eventTypeVo.FinishTime - Time.realtimeSinceStartup);
            EarnedPoints.Value = eventTypeVo.EarnedMightPoints;
            pointRewards = eventTypeVo.PointRewards;
            PointRewards.Init((from reward in pointRewards select reward.Reward).ToList());
            rankRewards = eventTypeVo.RankRewards;
            RankRewards.Init((from reward in rankRewards select reward.Reward).ToList());
        }

        /// <summary>
        /// Swaps the header image, the description key and the on/off tab objects for the daily or
        /// weekly id. The opposite tab shows its text when its id is in events and a lock when it
        /// is not, which matches ClickDaily and ClickWeekly doing nothing for a missing id. Any
        /// other id changes only currentSelectedType.
        /// </summary>
        private void SelectTab(int eventTypeId)
        {
            currentSelectedType = eventTypeId;
            if (eventTypeId == DAILY_EVENT_ID)
            {
                DailyImage.gameObject.SetActive(true);
                WeeklyImage.gameObject.SetActive(false);
                AllianceImage.gameObject.SetActive(false);
                Description.Text = "event_pointEvent_dialog_description_daily";

                TabWeeklyOn.SetActive(false);
                TabWeeklyOff.SetActive(true);
                TabDailayOn.SetActive(true);
                TabDailyOff.SetActive(false);

                if (events.ContainsKey(WEEKLY_EVENT_ID))
                {
                    TabWeeklyText.gameObject.SetActive(true);
                    TabWeeklyLock.gameObject.SetActive(false);
                }
                else
                {
                    TabWeeklyText.gameObject.SetActive(false);
                    TabWeeklyLock.gameObject.SetActive(true);
                }
            }
            else if (eventTypeId == WEEKLY_EVENT_ID)
            {
                DailyImage.gameObject.SetActive(false);
                WeeklyImage.gameObject.SetActive(true);
                AllianceImage.gameObject.SetActive(false);
                Description.Text = "event_pointEvent_dialog_description_weekly";

                TabWeeklyOn.SetActive(true);
                TabWeeklyOff.SetActive(false);
                TabDailayOn.SetActive(false);
                TabDailyOff.SetActive(true);

                if (events.ContainsKey(DAILY_EVENT_ID))
                {
                    TabDailayText.gameObject.SetActive(true);
                    TabDailyLock.gameObject.SetActive(false);
                }
                else
                {
                    TabDailayText.gameObject.SetActive(false);
                    TabDailyLock.gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Updates the rank label and every rank item currently in use in both pools of
        /// RankRewards. Items created by a later FillDataWithEvent are not reached by this call.
        /// </summary>
        public void SetCurrentRank(int rank)
        {
            CurrentRank.Value = rank;
            foreach (var rankRewardItemView in RankRewards.RewardItemPool.GetUsedItems<RankRewardItemView>())
            {
                rankRewardItemView.SetCurrentRank(rank);
            }

            foreach (var rankRewardItemView in RankRewards.ConsumableRewardItemPool.GetUsedItems<RankRewardItemView>())
            {
                rankRewardItemView.SetCurrentRank(rank);
            }
        }

        #region systemevents

        /// <summary>
        /// Each subscription made here is removed in OnDestroy; keep the two lists in step when
        /// adding a button or event.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            CloseButton.onClick.AddListener(OnCloseButtonClicked);
            ShowMeButton.onClick.AddListener(OnShowMe);
            RankingButton.onClick.AddListener(OnShowRanking);
            PointRewards.RewardItemAdded += OnPointRewardItemAdded;
            RankRewards.RewardItemAdded += OnRankRewardItemAdded;
            RemainingDuration.TimerExpired += OnTimerExpired;

            DailyTabButton.onClick.AddListener(ClickDaily);
            WeeklyTabButton.onClick.AddListener(ClickWeekly);
            AllianceButton.onClick.AddListener(OnAllianceClicked);
            
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            CloseButton.onClick.RemoveListener(OnCloseButtonClicked);
            ShowMeButton.onClick.RemoveListener(OnShowMe);
            RankingButton.onClick.RemoveListener(OnShowRanking);
            PointRewards.RewardItemAdded -= OnPointRewardItemAdded;
            RankRewards.RewardItemAdded -= OnRankRewardItemAdded;
            RemainingDuration.TimerExpired -= OnTimerExpired;

            DailyTabButton.onClick.RemoveListener(ClickDaily);
            WeeklyTabButton.onClick.RemoveListener(ClickWeekly);
            AllianceButton.onClick.RemoveListener(OnAllianceClicked);
        }

        protected virtual void OnShowMe()
        {
            var handler = ShowMe;
            if (handler != null)
            {
                handler(objective.ConditionType, objective.TargetId);
            }
        }

        protected virtual void OnShowRanking()
        {
            var handler = ShowRanking;
            if (handler != null)
            {
                // The selection is written back only while ShowRanking has a subscriber, so the
                // shared properties object records the tab the ranking was opened from.
                propertiesTemp.SelectedPointEventTypeId = currentSelectedType;
                handler(currentSelectedType);
            }
        }

        private void OnAllianceClicked()
        {
            var handler = AllianceClicked;
            if (handler != null)
            {
                handler();
            }
        }

        /// <summary>
        /// Order matters: SelectTab updates the visuals and currentSelectedType, FillDataWithEvent
        /// reloads points, timer and rewards, and only then is TabSwitched raised, so listeners see
        /// the new state. Clicking the tab that is already selected repeats all three steps.
        /// </summary>
        private void ClickDaily()
        {
            PointEventTypeVO eventTypeVO;
            if (events.TryGetValue(DAILY_EVENT_ID, out eventTypeVO))
            {
                SelectTab(eventTypeVO.PointEventTypeId);
                FillDataWithEvent(eventTypeVO);
                OnTabSwitched(eventTypeVO.PointEventTypeId);
            }
        }

        /// <summary>
        /// Same sequence as ClickDaily, for the weekly id.
        /// </summary>
        private void ClickWeekly()
        {
            PointEventTypeVO eventTypeVO;
            if (events.TryGetValue(WEEKLY_EVENT_ID, out eventTypeVO))
            {
                SelectTab(eventTypeVO.PointEventTypeId);
                FillDataWithEvent(eventTypeVO);
                OnTabSwitched(eventTypeVO.PointEventTypeId);
            }
        }

        /// <summary>
        /// rewardIndex is the position in the list given to PointRewards.Init, which
        /// FillDataWithEvent builds from pointRewards in order, so it indexes pointRewards
        /// directly.
        /// </summary>
        private void OnPointRewardItemAdded(RewardItemView view, int rewardIndex)
        {
            OnRewardItemAdded(view, pointRewards[rewardIndex]);
        }

        private void OnRankRewardItemAdded(RewardItemView view, int rewardIndex)
        {
            OnRewardItemAdded(view, rankRewards[rewardIndex]);
        }

        /// <summary>
        /// A view may carry a rank component, a point component or both, and each one present is
        /// configured. A point item's lock follows the cached earnedMightPoints: a requirement of
        /// 500 with 320 earned is Locked, with 500 earned it is Unlocked, and a requirement of 0
        /// shows neither lock nor checkmark.
        /// </summary>
        private void OnRewardItemAdded(RewardItemView view, PointEventRewardVO reward)
        {
            var rankRewardItemView = view.GetComponent<RankRewardItemView>();
            if (rankRewardItemView != null)
            {
                rankRewardItemView.SetRequiredRank(reward.RequiredRank);
            }

            var pointRewardItemView = view.GetComponent<PointRewardItemView>();
            if (pointRewardItemView != null)
            {
                pointRewardItemView.Init(reward.RequiredPoints, earnedMightPoints);
            }
        }

        /// <summary>
        /// Expiry closes the dialog through the same path as the close button.
        /// </summary>
        private void OnTimerExpired()
        {
            OnCloseButtonClicked();
        }

        protected virtual void OnTabSwitched(int eventId)
        {
            var handler = TabSwitched;
            if (handler != null)
            {
                handler(eventId);
            }
        }
        #endregion
    }
}
