/*
 * Displays one inbox message: its sender, subject and body text. For battle-log messages it also
 * shows rewards, losses, loot boxes and a replay button. SetProperties always starts from Clean,
 * so a null input or a message without battle parameters leaves the battle sections hidden and the
 * replay target reset. The Watch button's listener reads the stored battle and message ids at
 * click time, so it reports whichever message was loaded last.
 */
using System.Collections.Generic;

using com.elroria.actionRTS.commons.collections;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using com.elroria.actionRTS.contexts.main.model.inbox;
using com.elroria.actionRTS.contexts.main.model.inbox.impl;
using com.elroria.actionRTS.localization.view.views;
using com.elroria.actionRTS.ui.view.views;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace com.elroria.actionRTS.commons.ui.view.views
{
    public class InboxMessageDialogView : DialogScreenView
    {
        [SerializeField]
        protected Button ButtonClose;

        [SerializeField]
        protected Button ButtonWatch;

        [SerializeField]
        protected GameObject LootBoxesContainer;

        [SerializeField]
        protected GameObjectPool LootBoxesPool;

        [SerializeField]
        protected RewardsView Losses;

        [SerializeField]
        protected TextLocalizer MessageText;

        [SerializeField]
        protected RewardsView Rewards;

        [SerializeField]
        protected TextLocalizer SenderText;

        [SerializeField]
        protected TextLocalizer SubjectText;

        /// <summary>
        /// -1 means there is no replay; SetReplayBattleId hides the Watch button for that value.
        /// </summary>
        private int _replayBattleId = -1;
        /// <summary>
        /// Set only for battle-log messages; otherwise it stays at the -1 that Clean wrote.
        /// </summary>
        private int _messageId = -1;

        public void SetCallbacks(UnityAction onClose, UnityAction<int, int> onWatchReplay)
        {
            this.ButtonClose.onClick.AddListener(onClose);

            if (onWatchReplay != null)
            {
                // The lambda reads the fields when clicked rather than copying their values now,
                // so later SetProperties calls change what a click sends. No Watch listener is
                // added when onWatchReplay is null.
                this.ButtonWatch.onClick.AddListener(() => onWatchReplay(_replayBattleId, _messageId));
            }
        }

        public void SetProperties(InboxMessageDialogPropertiesVO properties)
        {
            this.Clean();
            if (properties == null)
            {
                return;
            }

            var messageModel = properties.MessageModel;
            if (messageModel == null)
            {
                return;
            }

            this.SenderText.LoadFromVO(messageModel.Sender);
            this.SubjectText.LoadFromVO(messageModel.Subject);
            this.MessageText.LoadFromVO(messageModel.Text);

            // Only BattleLogMessageParams carry battle data; any other params type, or null, shows
            // just the three texts.
            var @params = messageModel.Params as BattleLogMessageParams;
            if (@params != null)
            {
                this.SetRewardsAndLosses(@params.Rewards);
                this.SetLootBoxes(@params.Lootboxes);
                this.SetReplayBattleId(@params.ServerBattleId);
                this._messageId = properties.MessageModel.Id;
            }
        }

        protected override void Awake()
        {
            base.Awake();
            // The pool template is kept hidden so that only instances taken from the pool appear.
            this.LootBoxesPool.Template.SetActive(false);
            this.Clean();
        }

        private void AddLootBoxView(ILootboxModel lootbox)
        {
            
        }

        private void Clean()
        {
            this.Rewards.Clean();
            this.Losses.Clean();
            this.LootBoxesContainer.SetActive(false);
            // Goes through SetReplayBattleId so the Watch button is hidden together with the id
            // reset.
            this.SetReplayBattleId(-1);
            this._messageId = -1;
        }

        private void SetLootBoxes(List<ILootboxModel> lootboxes)
        {
            // With no loot boxes the container stays hidden, as Clean left it.
            if (lootboxes == null || lootboxes.Count == 0)
            {
                return;
            }

            this.LootBoxesContainer.SetActive(true);
            for (var i = 0; i < lootboxes.Count; i++)
            {
                var lootbox = lootboxes[i];
                this.AddLootBoxView(lootbox);
            }
        }

        private void SetRewardsAndLosses(IList<RewardVO> rewardsAndLosses)
        {
            // With no entries, both panels are hidden and neither one's Init is called.
            if (rewardsAndLosses == null || rewardsAndLosses.Count == 0)
            {
                this.Rewards.gameObject.SetActive(false);
                this.Losses.gameObject.SetActive(false);
                return;
            }

            // Split the array of rewards and losses into two lists
            // (negative amount means loss)
            var rewards = new List<RewardVO>();
            var losses = new List<RewardVO>();
            for (var i = 0; i < rewardsAndLosses.Count; i++)
            {
                var rewardOrLoss = rewardsAndLosses[i];
                // Only positive amounts count as rewards, and zero falls into losses; e.g. amounts
                // 50, -20 and 0 give rewards [50] and losses [-20, 0].
                if (rewardOrLoss.Amount > 0)
                {
                    rewards.Add(rewardOrLoss);
                }
                else
                {
                    losses.Add(rewardOrLoss);
                }
            }
            
            // Each panel is shown only if its list is non-empty, but Init is called on both panels
            // even when a list is empty.
            this.Rewards.gameObject.SetActive(rewards.Count > 0);
            this.Rewards.Init(rewards);

            this.Losses.gameObject.SetActive(losses.Count > 0);
            this.Losses.Init(losses);
        }

        private void SetReplayBattleId(int battleId)
        {
            this._replayBattleId = battleId;
            // Any id other than -1 shows the button, including 0.
            this.ButtonWatch.gameObject.SetActive(battleId != -1);
        }
    }
}
