/*
 * Shows one alliance member as a reusable scroller cell. Init fills in the name, level, PvP points
 * and rank icon, and picks the normal or highlighted background and the kick or leave label
 * depending on whether the row is the player's own. SetPermissions then hides the
 * ImagePromoteDisabled, ImageDemoteDisabled and ImageKickDisabled overlays for each action that
 * the permission flags allow on this member's rank. Button presses are wired in Awake and unwired
 * in OnDestroy, and each is raised again as an event that carries this cell, so the owning list
 * can find the row's data through dataIndex. SetExpanded only toggles the extra content; the
 * owning list reads the row height from ExpandedHeight and NormalHeight.
 */
#region

using com.elroria.actionRTS.configurations;
using com.elroria.actionRTS.contexts.main.alliances.controller.enums;
using com.elroria.actionRTS.contexts.main.alliances.hooks;
using com.elroria.actionRTS.contexts.main.alliances.vos;
using com.elroria.actionRTS.localization.view.views;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

#endregion

namespace com.elroria.actionRTS.contexts.main.alliances.view.views
{
    public class AllianceMemberListEntryView : EnhancedScrollerCellView
    {
        [SerializeField]
        protected Button Button;
        [SerializeField]
        protected Button ButtonHighlighted;
        [SerializeField]
        protected Image Background;
        [SerializeField]
        protected Image BackgroundHighlighted;
        [SerializeField]
        protected TextLocalizer KickText;

        [SerializeField]
        protected Image ImagePromoteDisabled;
        [SerializeField]
        protected Image ImageDemoteDisabled;
        [SerializeField]
        protected Image ImageKickDisabled;

        [SerializeField]
        protected Button DemoteButton;
        /// <summary>
        /// Row heights are set in the inspector and read by the owning list's size callback; this
        /// class never applies them itself.
        /// </summary>
        public float ExpandedHeight;
        [SerializeField]
        protected GameObject ExpandedContent;
        [SerializeField]
        protected Button KickButton;
        [SerializeField]
        protected NumberLocalizer Level;
        [SerializeField]
        protected Text Name;
        public float NormalHeight;
        [SerializeField]
        protected Button PromoteButton;
        [SerializeField]
        protected NumberLocalizer PvpPoints;
        [SerializeField]
        protected AllianceRankView Rank;

        /// <summary>
        /// Each event passes this cell rather than the member data, so listeners look up the member
        /// through the cell's dataIndex.
        /// </summary>
        public event System.Action<AllianceMemberListEntryView> Clicked;
        public event System.Action<AllianceMemberListEntryView> Kick;
        public event System.Action<AllianceMemberListEntryView> Promote;
        public event System.Action<AllianceMemberListEntryView> Demote;

        /// <summary>
        /// Call this every time the cell is reused for a member, because the texts, backgrounds and
        /// permission overlays are all rewritten here and nowhere else.
        /// </summary>
        public void Init(AllianceMemberVO member, IconsConfiguration iconsConfiguration,
            AllianceMemberPermission myPermissions)
        {
            Name.text = member.Name;
            Level.Value = member.Level;
            PvpPoints.Value = member.PvpPoints;
            Rank.Init(member.Rank, iconsConfiguration);

            // Both backgrounds are set in each branch, so a reused cell that last showed the
            // player's own row does not keep the highlight.
            if (!member.IsPlayerMember)
            {
                Background.gameObject.SetActive(true);
                BackgroundHighlighted.gameObject.SetActive(false);

                // KickText receives a localization key, not display text; on the player's own row
                // the same KickButton is labelled with the leave key instead.
                KickText.Text = "alliance_feature_membersList_member_kick";
            }
            else
            {
                Background.gameObject.SetActive(false);
                BackgroundHighlighted.gameObject.SetActive(true);

                KickText.Text = "alliance_feature_membersList_member_leave";
            }

            SetPermissions(member, myPermissions);
        }

        public void SetExpanded(bool isExpanded)
        {
            // ExpandedContent is optional; when it is not assigned the call does nothing.
            if (ExpandedContent != null)
            {
                ExpandedContent.SetActive(isExpanded);
            }
        }

        /// <summary>
        /// Starts with all three overlays shown, then hides each overlay whose action a flag allows
        /// for this member's rank. Flags are tested with mask-and-compare, so myPermissions can
        /// hold several at once. Example: with PromoteMemberToOfficer and KickMember set and a
        /// Member-rank target that is not the player, the promote and kick overlays are hidden and
        /// the demote overlay stays. A Leader-rank target matches no rank branch, so all overlays
        /// stay shown unless it is the player's own row.
        /// </summary>
        private void SetPermissions(AllianceMemberVO member, AllianceMemberPermission myPermissions)
        {
            ImagePromoteDisabled.gameObject.SetActive(true);
            ImageDemoteDisabled.gameObject.SetActive(true);
            ImageKickDisabled.gameObject.SetActive(true);

            if ((myPermissions & AllianceMemberPermission.DemoteOfficerToMember)
                == AllianceMemberPermission.DemoteOfficerToMember
                && member.Rank == (int)ServerAllianceRank.Officer)
            {
                ImageDemoteDisabled.gameObject.SetActive(false);
            }

            // Both promote checks drive the same overlay, so either one matching is enough to hide
            // it.
            if ((myPermissions & AllianceMemberPermission.PromoteOfficerToLeader)
                == AllianceMemberPermission.PromoteOfficerToLeader
                && member.Rank == (int)ServerAllianceRank.Officer)
            {
                ImagePromoteDisabled.gameObject.SetActive(false);
            }

            if ((myPermissions & AllianceMemberPermission.PromoteMemberToOfficer)
                == AllianceMemberPermission.PromoteMemberToOfficer
                && member.Rank == (int)ServerAllianceRank.Member)
            {
                ImagePromoteDisabled.gameObject.SetActive(false);
            }

            // On the player's own row the kick overlay is hidden whatever the permissions are,
            // which matches the leave label set in Init.
            if (member.IsPlayerMember)
            {
                ImageKickDisabled.gameObject.SetActive(false);
            }
            else
            {
                if ((myPermissions & AllianceMemberPermission.KickMember) == AllianceMemberPermission.KickMember &&
                    member.Rank == (int)ServerAllianceRank.Member)
                {
                    ImageKickDisabled.gameObject.SetActive(false);
                }

                if ((myPermissions & AllianceMemberPermission.KickOfficer)
                    == AllianceMemberPermission.KickOfficer
                    && member.Rank == (int)ServerAllianceRank.Officer)
                {
                    ImageKickDisabled.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Both Button and ButtonHighlighted raise Clicked, so the row responds whichever
        /// background is active.
        /// </summary>
        protected void Awake()
        {
            Button.onClick.AddListener(OnClicked);
            ButtonHighlighted.onClick.AddListener(OnClicked);
            KickButton.onClick.AddListener(OnKick);
            PromoteButton.onClick.AddListener(OnPromote);
            DemoteButton.onClick.AddListener(OnDemote);
        }

        protected void OnDestroy()
        {
            Button.onClick.RemoveListener(OnClicked);
            ButtonHighlighted.onClick.RemoveListener(OnClicked);
            KickButton.onClick.RemoveListener(OnKick);
            PromoteButton.onClick.RemoveListener(OnPromote);
            DemoteButton.onClick.RemoveListener(OnDemote);
        }

        private void OnClicked()
        {
            // The delegate is copied to a local before the null check, so a listener removed
            // between the check and the call cannot cause a null invocation; the other three
            // handlers follow the same pattern.
            var eventHandler = Clicked;
            if (eventHandler != null)
            {
                eventHandler(this);
            }
        }

        private void OnDemote()
        {
            var eventHandler = Demote;
            if (eventHandler != null)
            {
                eventHandler(this);
            }
        }

        private void OnKick()
        {
            var eventHandler = Kick;
            if (eventHandler != null)
            {
                eventHandler(this);
            }
        }

        private void OnPromote()
        {
            var eventHandler = Promote;
            if (eventHandler != null)
            {
                eventHandler(this);
            }
        }
    }
}
