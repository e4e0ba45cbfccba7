/*
 * Turns one level's info into the visible state of a stage marker: SetLevelInfo stores the name,
 * the unlock state, the current-level flag and a clamped star count per difficulty, then toggles
 * the locked, unlocked and current-level objects and lights the leading star objects of each row.
 * Every referenced object is null-checked, so a prefab may leave any of them unassigned. A
 * difficulty missing from the info counts as zero stars.
 */
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.main.controller.signals.vo;
using com.elroria.actionRTS.localization.vos;
using UnityEngine;
using UnityEngine.UI;

namespace com.elroria.actionRTS.contexts.sagamap.view.views.sagamap
{
    /// <summary>
    /// A stage marker placed in a saga map chapter prefab. It knows its level id (set in the
    /// prefab) and shows whether the level is unlocked and how many stars were earned.
    /// </summary>
    [RequireComponent(typeof(BoxCollider))]
    public class SagaMapStageButtonView : MonoBehaviour
    {
        /// <summary>
        /// Upper bound for a shown star count: a stored value of 5 still lights only three stars.
        /// </summary>
        public const int MaxStars = 3;

        /// <summary>
        /// Set in the prefab; SagaMapView uses it as the key that matches this button with its
        /// level info.
        /// </summary>
        [SerializeField]
        protected int sagaMapLevelId;

        [SerializeField]
        protected GameObject LockedState;

        [SerializeField]
        protected GameObject UnlockedState;

        [SerializeField]
        protected GameObject CurrentLevelMarker;

        [SerializeField]
        protected GameObject[] NormalStars;

        [SerializeField]
        protected GameObject[] HardStars;

        [SerializeField]
        protected Text NameText;

        public int SagaMapLevelId
        {
            get { return sagaMapLevelId; }
            set { sagaMapLevelId = value; }
        }

        public TextLocalizeVO LevelName { get; private set; }

        public bool IsUnlocked { get; private set; }

        public bool IsCurrentLevel { get; private set; }

        public int NormalStarCount { get; private set; }

        public int HardStarCount { get; private set; }

        public void SetLevelInfo(SagaMapLevelInfoVO levelInfo, bool isCurrentLevel)
        {
            LevelName = levelInfo.Name;
            IsUnlocked = levelInfo.IsUnlocked;
            IsCurrentLevel = isCurrentLevel;
            NormalStarCount = GetStars(levelInfo, BattleDifficulty.NORMAL);
            HardStarCount = GetStars(levelInfo, BattleDifficulty.HARD);

            SetActive(LockedState, !IsUnlocked);
            SetActive(UnlockedState, IsUnlocked);
            SetActive(CurrentLevelMarker, isCurrentLevel);
            ShowStars(NormalStars, NormalStarCount);
            ShowStars(HardStars, HardStarCount);

            // With no name in the info, the label keeps whatever text it had.
            if (NameText != null && LevelName != null)
            {
                NameText.text = Core.Localization.Localize.Text(LevelName.TextId, LevelName.Replacements);
            }
        }

        private static int GetStars(SagaMapLevelInfoVO levelInfo, BattleDifficulty difficulty)
        {
            int stars;
            // A null star map, or a difficulty without an entry, yields 0 stars rather than an
            // error.
            if (levelInfo.EarnedStars == null || !levelInfo.EarnedStars.TryGetValue(difficulty, out stars))
            {
                return 0;
            }

            // Clamped into 0..3, so a negative stored value shows no stars at all.
            return Mathf.Clamp(stars, 0, MaxStars);
        }

        private static void ShowStars(GameObject[] stars, int count)
        {
            if (stars == null)
            {
                return;
            }

            // Star i is lit when i is below count: count 2 with three objects lights the first two
            // and hides the third. Objects past index 2 always stay hidden, because count never
            // exceeds MaxStars.
            for (int i = 0; i < stars.Length; i++)
            {
                SetActive(stars[i], i < count);
            }
        }

        private static void SetActive(GameObject target, bool active)
        {
            if (target != null)
            {
                target.SetActive(active);
            }
        }
    }
}
