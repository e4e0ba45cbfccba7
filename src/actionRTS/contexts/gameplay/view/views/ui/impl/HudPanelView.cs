/*
 * Drives the in-battle HUD: collectible stars that light up one at a time, a victory star, the
 * retreat and exit-replay buttons, the speed button, and a replay header with the attacker's name
 * and level. Awake clears the stars and publishes the panel through the static Instance until
 * OnDestroy. SetTypeAndDifficulty gives every star one sprite chosen from battle type and
 * difficulty. ShowRetreatButton decides which of the two exit buttons may show, depending on
 * whether the battle is a replay.
 */
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.localization.view.views;
using com.elroria.actionRTS.ui.view.views;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace com.elroria.actionRTS.contexts.gameplay.view.views.ui.impl
{
    public class HudPanelView : PanelScreenView
    {
        /// <summary>
        /// Set in Awake and cleared in OnDestroy, so it is null while no HUD exists.
        /// </summary>
        public static HudPanelView Instance { get; private set; }

        protected override void Awake()
        {
            base.Awake();
            ResetCollectedStars();
            VictoryStar.gameObject.SetActive(false);
            Instance = this;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            Instance = null;
        }


        public Button GetRetreatButton()
        {
            return RetreatButton;
        }

        public void Init(UnityAction onRetreat, UnityAction onExitReplay)
        {
            RetreatButton.onClick.AddListener(onRetreat);
            ExitReplayButton.onClick.AddListener(onExitReplay);
        }

        public void AddCollectedStar()
        {
            // The counter keeps rising past the number of images, but only existing images are
            // lit. With 3 images, a fourth call raises the count to 4 and shows nothing new.
            if (collectedStars < CollectibleStars.Length)
            {
                CollectibleStars[collectedStars].gameObject.SetActive(true);
            }

            collectedStars++;
        }

        public void AddVictoryStar()
        {
            VictoryStar.gameObject.SetActive(true);
        }

        public void SetSpeedButtonEnabled(bool state)
        {
            SpeedButton.gameObject.SetActive(state);
        }

        public void SetAttackerInfo(string attackerName, int attackerLevel)
        {
            // The level is written with ToString, not the locale number formatter used for the
            // other counts.
            AttackerInfoText.AddReplacement("{PLAYERNAME}", attackerName);
            AttackerInfoText.AddReplacement("{PLAYERLEVEL}", attackerLevel.ToString());
        }

        public void SetReplayContainerEnabled(bool state)
        {
            ReplayContainer.SetActive(state);
        }

        public void SetCollectedStars(int starsCollected)
        {
            // Resetting first makes the result match starsCollected exactly, not add to stars
            // already shown. Any count above the image count lights all images.
            ResetCollectedStars();

            for (int i = 0; i < starsCollected; i++)
            {
                AddCollectedStar();
            }
        }

        public void SetTypeAndDifficulty(BattleType type, BattleDifficulty difficulty)
        {
            for (int i = 0; i < CollectibleStars.Length; i++)
            {
                CollectibleStars[i].sprite = GetStarSprite(type, difficulty);
            }

            VictoryStar.sprite = GetStarSprite(type, difficulty);
        }

        public void ShowRetreatButton(bool show, BattleType type)
        {
            // In a replay, the exit button takes the retreat button's place. Show false hides
            // whichever of the two applies, and the other stays hidden in both branches.
            if (type == BattleType.PvpReplay)
            {
                ExitReplayButton.gameObject.SetActive(show); 
                RetreatButton.gameObject.SetActive(false);
            }
            else
            { 
                ExitReplayButton.gameObject.SetActive(false);
                RetreatButton.gameObject.SetActive(show);
            }
        }

        private void ResetCollectedStars()
        {
            for (int i = 0; i < CollectibleStars.Length; i++)
            {
                CollectibleStars[i].gameObject.SetActive(false);
            }

            collectedStars = 0;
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

        [SerializeField]
        protected Image[] CollectibleStars;
        [SerializeField]
        protected Image VictoryStar;
        [SerializeField]
        protected Sprite NormalStarSprite;
        [SerializeField]
        protected Sprite HardStarSprite;
        [SerializeField]
        protected Sprite PvpStarSprite;
        [SerializeField]
        protected Button RetreatButton;
        [SerializeField]
        protected Button ExitReplayButton;
        [SerializeField]
        protected Button SpeedButton;
        [SerializeField][Header("Replay HUD")]
        protected TextLocalizer AttackerInfoText;
        [SerializeField]
        protected GameObject ReplayContainer;


        /// <summary>
        /// Counts AddCollectedStar calls since the last reset and may exceed
        /// CollectibleStars.Length.
        /// </summary>
        private int collectedStars;
    }
}
