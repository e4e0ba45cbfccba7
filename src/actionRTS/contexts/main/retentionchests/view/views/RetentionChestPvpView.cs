/*
 * Shows one PvP retention chest in one of two states, chosen in Init by comparing its start time
 * with Time.realtimeSinceStartup. The first is an active challenge with pooled progress toggles,
 * rewards, a remaining-time timer and a collect button sprite; the second is a countdown until the
 * next chest starts. Init clears earlier content first, so it can be called again whenever the
 * data changes. Awake wires the collect button and both timers' TimerExpired events, and OnDestroy
 * removes them. Each is raised again as the Collect, CurrentChestExpired or NextChestStarting
 * event for whoever listens to the view.
 */
using System;
using System.Collections.Generic;
using com.elroria.actionRTS.commons.collections;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace com.elroria.actionRTS.contexts.main.retentionchests.view.views
{
    public class RetentionChestPvpView : View
    {
        [SerializeField]
        protected GameObject AccomplishedIndicator;
        [SerializeField]
        protected Button CollectButton;
        [SerializeField]
        protected Image CollectButtonImage;
        [SerializeField]
        protected Sprite CollectButtonSpriteCollectible;
        [SerializeField]
        protected Sprite CollectButtonSpriteNotCollectible;
        [SerializeField]
        protected GameObject CurrentChallengeContainer;
        [SerializeField]
        protected RemainingDurationView CurrentChallengeRemainingDuration;
        [SerializeField]
        protected GameObject NextChallengeContainer;
        [SerializeField]
        protected RemainingDurationView NextChallengeStartingDuration;
        [SerializeField]
        protected GameObjectPool ProgressObjectPool;
        [SerializeField]
        protected RewardsView Rewards;

        public event Action Collect;
        public event Action NextChestStarting;
        public event Action CurrentChestExpired;

        /* Public */

        public void Init(float startTime,
                         float finishTime,
                         IList<RewardVO> rewards,
                         int currentValue,
                         int requiredValue)
        {
            // Returns every pooled toggle and cleans the rewards first, so calling Init again does
            // not stack a second set of progress objects.
            Clear();

            // startTime and finishTime must be in seconds on the same clock as
            // Time.realtimeSinceStartup, or this test and the durations below are meaningless.
            var isCurrentChestAvailable = startTime <= Time.realtimeSinceStartup;

            CurrentChallengeContainer.SetActive(isCurrentChestAvailable);
            NextChallengeContainer.SetActive(!isCurrentChestAvailable);

            if (isCurrentChestAvailable)
            {
                // Reaching or passing requiredValue counts as done, e.g. 5 of 5 or 6 of 5.
                var isAccomplished = currentValue >= requiredValue;

                AccomplishedIndicator.SetActive(isAccomplished);
                CurrentChallengeRemainingDuration.gameObject.SetActive(!isAccomplished);

                if (!isAccomplished)
                {
                    // E.g. finishTime 500 with the clock at 380 shows 120 seconds remaining.
                    var remainingDuration = finishTime - Time.realtimeSinceStartup;

                    CurrentChallengeRemainingDuration.SetRemainingDuration(remainingDuration);
                }

                // One pooled toggle per required step, with the first currentValue switched on:
                // required 5 and current 3 give on, on, on, off, off. A requiredValue of 0 or less
                // adds no toggles.
                for (var i = 0; i < requiredValue; i++)
                {
                    var progressObject = ProgressObjectPool.Get<Toggle>();

                    progressObject.isOn = i < currentValue;
                }

                Rewards.Init(rewards);

                // Only the sprite reflects whether the chest can be collected; this method does
                // not change the button's interactable state.
                CollectButtonImage.sprite = isAccomplished ? CollectButtonSpriteCollectible : CollectButtonSpriteNotCollectible;
            }
            else
            {
                // Here startTime lies ahead, e.g. start 1000 with the clock at 940 gives a
                // 60-second countdown to the next chest.
                var remainingDuration = startTime - Time.realtimeSinceStartup;

                NextChallengeStartingDuration.SetRemainingDuration(remainingDuration);
            }
        }

        /* Protected */

        protected override void Awake()
        {
            base.Awake();

            // The pool's template object is deactivated so it does not show up next to the toggles
            // the pool hands out.
            ProgressObjectPool.Template.SetActive(false);

            CollectButton.onClick.AddListener(OnCollectButtonClicked);

            CurrentChallengeRemainingDuration.TimerExpired += OnCurrentChestExpired;
            NextChallengeStartingDuration.TimerExpired += OnNextChestStarting;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            // Mirrors each subscription made in Awake, so a destroyed view keeps no handlers on
            // the button or the timers.
            CollectButton.onClick.RemoveListener(OnCollectButtonClicked);

            CurrentChallengeRemainingDuration.TimerExpired -= OnCurrentChestExpired;
            NextChallengeStartingDuration.TimerExpired -= OnNextChestStarting;
        }

        /* Private */

        private void Clear()
        {
            Rewards.Clean();
            ProgressObjectPool.ReturnAll();
        }

        private void OnCollect()
        {
            // Copying the delegate to a local before the null check means a subscriber leaving
            // between the check and the call cannot cause a null invocation.
            var handler = Collect;
            if (handler != null)
            {
                handler.Invoke();
            }
        }

        private void OnCollectButtonClicked()
        {
            OnCollect();
        }

        private void OnCurrentChestExpired()
        {
            var handler = CurrentChestExpired;
            if (handler != null)
            {
                handler.Invoke();
            }
        }

        private void OnNextChestStarting()
        {
            var handler = NextChestStarting;
            if (handler != null)
            {
                handler.Invoke();
            }
        }
    }
}
