/*
 * Fills a player info panel from a PlayerInfoVO. Init writes each value into its UI element and
 * skips any serialized field left unassigned. ShowRankAll toggles the overall-rank container
 * separately. IconsConfiguration has to be set before Init for the score icon to be replaced.
 */
using com.elroria.actionRTS.configurations;
using com.elroria.actionRTS.contexts.common.view.mediators.vos;
using com.elroria.actionRTS.contexts.main.popovers.view.views;
using com.elroria.actionRTS.localization.controller.services.impl;
using com.elroria.actionRTS.localization.view.views;
using Core.Localization;
using strange.extensions.mediation.impl;
using System;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace com.elroria.actionRTS.contexts.common.view.views
{
    public class PlayerInfoView : View
    {
        /// <summary>
        /// Not injected or serialized; when it is null, Init leaves the score icon unchanged.
        /// </summary>
        public IconsConfiguration IconsConfiguration { get; set; }

        [SerializeField]
        protected TextLocalizer BracketName;

        [SerializeField]
        protected Text Name;

        [SerializeField]
        protected TextLocalizer NextPointsDecay;

        [SerializeField]
        protected NumberLocalizer RankAll;

        [SerializeField]
        protected GameObject RankAllContainer;

        [SerializeField]
        protected NumberLocalizer RankBracket;

        [SerializeField]
        protected PopoverTriggerView PopoverTrigger;

        /// <summary>
        /// Keeps values saved in scenes or prefabs under either earlier field name.
        /// </summary>
        [SerializeField]
        [FormerlySerializedAs("PvpPoints")]
        [FormerlySerializedAs("BraveryPoints")]
        protected NumberLocalizer Score;

        [SerializeField]
        protected Image ScoreIcon;

        public void Init(PlayerInfoVO playerInfo)
        {
            if (RankBracket != null)
            {
                RankBracket.Value = playerInfo.RankBracket;
            }

            if (RankAll != null)
            {
                RankAll.Value = playerInfo.RankAll;
            }

            if (Score != null)
            {
                Score.Value = playerInfo.Score;
            }

            if (ScoreIcon != null && IconsConfiguration != null)
            {
                // ScorePropertyId is used as a reward id to look up the sprite.
                ScoreIcon.sprite = IconsConfiguration.GetSpriteForRewardId(playerInfo.ScorePropertyId);
            }

            if (NextPointsDecay != null)
            {
                // The fraction is multiplied by 100 and rounded to two decimals, so 0.1234 becomes
                // 12.34 before Localize.Number formats it into the {0} placeholder.
                if (playerInfo.NextPointsDecay > 0f)
                {
                    NextPointsDecay.AddReplacement("{0}", Localize.Number(Math.Round((double)(playerInfo.NextPointsDecay * 100f), 2), 0));
                }
                else
                {
                    // A decay of zero or less hides the label.
                    NextPointsDecay.gameObject.SetActive(false);
                }
            }

            if (Name != null)
            {
                Name.text = playerInfo.Name;
            }

            // Without a bracket, the bracket label keeps its placeholders unfilled.
            if (BracketName != null && playerInfo.Bracket != null)
            {
                BracketName.AddReplacement("{MINLEVEL}", Localize.Number(playerInfo.Bracket.MinPlayerLevel, 0));
                BracketName.AddReplacement("{MAXLEVEL}", Localize.Number(playerInfo.Bracket.MaxPlayerLevel, 0));
            }

            if (PopoverTrigger != null)
            {
                // The popover text is the localization id for the name of the score property.
                PopoverTrigger.SetText(LocalizationService.Instance.GetNameTextId(playerInfo.ScorePropertyId));
            }
        }

        public void ShowRankAll(bool isShowRankVisible)
        {
            if (RankAllContainer != null)
            {
                // Only the container is toggled; RankAll is still filled by Init.
                RankAllContainer.SetActive(isShowRankVisible);
            }
        }
    }
}
