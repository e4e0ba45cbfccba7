/*
 * Plays the short battle-result banner. SetProperties picks the title, stars and result sound from
 * the battle data. Show then runs a coroutine that waits Delay seconds, reveals the content with
 * the sound, waits ShowingTime seconds, hides the shine and hands the battle type to the finish
 * callback. SetProperties must run before Show, because the coroutine uses the clip and battle
 * type it stores. The content starts hidden from Awake, and replay buttons are wired separately
 * through ShowReplayButtons.
 */
using com.elroria.actionRTS.audio;
using com.elroria.actionRTS.audio.enums;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.localization.view.views;
using System.Collections;
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.view.mediators.ui.vos;
using com.elroria.actionRTS.ui.view.views;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace com.elroria.actionRTS.contexts.gameplay.view.views.ui.impl
{
    public class BattleResultDialogView : DialogScreenView
    {
        /// <summary>
        /// Seconds to wait after Show before the content appears.
        /// </summary>
        [SerializeField]
        protected float Delay = 1f;

        [SerializeField]
        protected GameObject Content;
        [SerializeField]
        protected Sprite HardStarSprite;
        [SerializeField]
        protected Sprite NormalStarSprite;
        [SerializeField]
        protected Sprite PvpStarSprite;
        [SerializeField]
        protected Image[] Stars;
        /// <summary>
        /// Seconds the content stays up before the shine is hidden and the finish callback runs.
        /// </summary>
        [SerializeField]
        protected float ShowingTime = 3f;
        [SerializeField]
        protected TextLocalizer TitleText;

        [SerializeField]
        protected Button ReplayButtonWatchAgain;
        [SerializeField]
        protected Button ReplayButtonLeave;

        [SerializeField] 
        protected GameObject Shine;

        /// <summary>
        /// Assigned only for a won or lost battle. For any other state it keeps whatever it held
        /// before.
        /// </summary>
        private AudioClipEnum _clipToBePlayed;
        private BattleType _battleType;

        public void SetProperties(BattleDetailDialogPropertiesVO battleDetailProperties)
        {
            _battleType = battleDetailProperties.BattleType;

            BattleState battleState = battleDetailProperties.BattleState;

            switch (battleState)
            {
                case BattleState.PlayerWon:
                    _clipToBePlayed = AudioClipEnum.SFX_Combat_Victory;
                    break;
                case BattleState.PlayerLost:
                    _clipToBePlayed = AudioClipEnum.SFX_Combat_Defeat;
                    break;
            }

            // Runs on every call, whatever the result.
            AudioManager.Instance.Crossfade(AudioClipEnum.None, AudioClipEnum.Music_Gameplay_Gameplay, 30f);
            switch (battleState)
            {
                case BattleState.PlayerWon:
                    TitleText.Text = "generic_battleResult_PlayerWon";
                    break;
                case BattleState.InvalidBattle:
                    TitleText.Text = "generic_battleResult_InvalidBattle";
                    break;
                // Every state other than a win or an invalid battle, PlayerLost included, shows
                // the lost title.
                default:
                    TitleText.Text = "generic_battleResult_PlayerLost";
                    break;
            }

            // Only a win passes StarsCollected on. Every other state shows no stars.
            SetStars(battleState == BattleState.PlayerWon ? battleDetailProperties.StarsCollected : 0, _battleType, battleDetailProperties.Difficulty);
        }

        public virtual void Show(UnityAction<BattleType> onFinish)
        {
            StartCoroutine(ShowingCoroutine(onFinish));
        }

        protected override void Awake()
        {
            base.Awake();
            Content.SetActive(false);
        }

        private Sprite GetStarSprite(BattleType type, BattleDifficulty difficulty)
        {
            // Pvp and its replay share one sprite. Other types choose by difficulty: HARD gives
            // the hard sprite, anything else the normal one.
            switch (type)
            {
                case BattleType.Pvp:
                case BattleType.PvpReplay:
                    return PvpStarSprite;
                default:
                    switch (difficulty)
                    {
                        case BattleDifficulty.HARD:
                            return HardStarSprite;
                        default:
                            return NormalStarSprite;
                    }
            }
        }

        private void SetStars(int starsAmount, BattleType type, BattleDifficulty difficulty)
        {
            for (int i = 0; i < Stars.Length; i++)
            {
                Stars[i].gameObject.SetActive(false);
            }

            Sprite starSprite = GetStarSprite(type, difficulty);
            // There is no cap against the array here, so starsAmount must not exceed Stars.Length.
            for (int i = 0; i < starsAmount; i++)
            {
                Image star = Stars[i];
                star.sprite = starSprite;
                star.gameObject.SetActive(true);
            }
        }

        private IEnumerator ShowingCoroutine(UnityAction<BattleType> onFinish)
        {
            // With the defaults of 1 and 3 seconds, the content appears after about 1 second and
            // onFinish runs after about 4.
            yield return new WaitForSeconds(Delay);
            Content.SetActive(true);
            AudioManager.Instance.PlaySingleInstance(_clipToBePlayed);

            yield return new WaitForSeconds(ShowingTime);

            Shine.SetActive(false);

            // The stored battle type goes to the caller, which can then pick the next screen.
            onFinish(_battleType);
        }

        public void ShowReplayButtons(UnityAction onWatchAgain, UnityAction onLeaveReplay)
        {
            // Listeners are added without removing earlier ones, so calling this twice runs each
            // action twice per click.
            ReplayButtonWatchAgain.onClick.AddListener(onWatchAgain);
            ReplayButtonLeave.onClick.AddListener(onLeaveReplay);

            ReplayButtonWatchAgain.gameObject.SetActive(true);
            ReplayButtonLeave.gameObject.SetActive(true);
        }
    }
}
