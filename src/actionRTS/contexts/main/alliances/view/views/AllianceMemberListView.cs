/*
 * Drives the alliance member list. SetMembers stores the permission flags, updates the member
 * count and leader name, wraps each member in a view-data entry and reloads the EnhancedScroller;
 * as the scroller's delegate, this class then answers GetNumberOfCells, GetCellViewSize and
 * GetCellView. GetCellView fills a reused entry cell and subscribes to its events, and
 * OnCellViewWillRecycle removes those subscriptions when the scroller recycles the cell. Entry
 * events are mapped back to members through the cell's dataIndex into viewDatas and raised again
 * as KickMember, PromoteMember and DemoteMember. Clicking a row collapses every other entry and
 * expands that one, and a loading animation is shown from Awake until SetMembers runs.
 */
#region

using System.Collections.Generic;
using com.elroria.actionRTS.configurations;
using com.elroria.actionRTS.contexts.main.alliances.controller.enums;
using com.elroria.actionRTS.contexts.main.alliances.hooks;
using com.elroria.actionRTS.contexts.main.alliances.vos;
using com.elroria.actionRTS.localization.view.views;
using com.elroria.assetbundle.assetprovider;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

#endregion

namespace com.elroria.actionRTS.contexts.main.alliances.view.views
{
    public class AllianceMemberListView : MonoBehaviour, IEnhancedScrollerDelegate
    {
        [SerializeField]
        protected Text AllianceName;
        [SerializeField]
        protected GameObject ContentContainer;
        [SerializeField]
        protected AllianceMemberListEntryView EntryTemplate;
        [SerializeField]
        protected AllianceMemberListEntryView ExpandedEntryTemplate;
        [SerializeField]
        protected Text LeaderName;
        [SerializeField]
        protected GameObject LoadingAnimationContainer;
        [SerializeField]
        protected NumberProgressLocalizer MemberCount;
        [SerializeField]
        protected EnhancedScroller Scroller;
        /// <summary>
        /// Loaded asynchronously in Awake and null until the asset provider calls back, or for good
        /// if there is no provider instance; it is passed unchanged to each entry's Init.
        /// </summary>
        private IconsConfiguration iconsConfiguration;
        /// <summary>
        /// Holds one entry per member, in the order given to SetMembers, and its indexes match the
        /// scroller's dataIndex. It is null before the first SetMembers, which GetNumberOfCells
        /// reports as zero rows.
        /// </summary>
        private List<AllianceMemberListEntryViewData> viewDatas;
        public event System.Action<AllianceMemberVO> KickMember;

        public event System.Action<AllianceMemberVO> PromoteMember;

        public event System.Action<AllianceMemberVO> DemoteMember;
        private AllianceMemberPermission MyPermissions;

        /// <summary>
        /// The scroller calls this for each visible row. The template chosen by IsExpanded decides
        /// which kind of cell the scroller reuses or creates, and Init and SetExpanded then
        /// overwrite that cell's contents for this member.
        /// </summary>
        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            AllianceMemberListEntryViewData viewData = viewDatas[dataIndex];

            var memberEntryInView = (AllianceMemberListEntryView)scroller.GetCellView(viewData.IsExpanded ? ExpandedEntryTemplate : EntryTemplate);

            // The templates are deactivated in Awake, and a cell instantiated from one copies that
            // inactive state, so it has to be switched on here.
            memberEntryInView.gameObject.SetActive(true);
            memberEntryInView.name = "Member " + viewData.MemberData.Name;
            memberEntryInView.Init(viewData.MemberData, iconsConfiguration, MyPermissions);
            memberEntryInView.SetExpanded(viewData.IsExpanded);
            // These subscriptions are removed in OnCellViewWillRecycle; without that, a reused
            // cell would raise each action once for every time it had been handed out.
            memberEntryInView.Clicked += OnEntryClicked;

            memberEntryInView.Kick += OnKick;
            memberEntryInView.Promote += OnPromote;
            memberEntryInView.Demote += OnDemote;

            return memberEntryInView;
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            AllianceMemberListEntryViewData viewData = viewDatas[dataIndex];
            // Both heights are read from EntryTemplate, including for expanded rows, so
            // ExpandedEntryTemplate's own height fields are not used.
            return viewData.IsExpanded ? EntryTemplate.ExpandedHeight : EntryTemplate.NormalHeight;
        }

        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            return viewDatas != null ? viewDatas.Count : 0;
        }

        /// <summary>
        /// Only the alliance name and the member capacity come from allianceInfo; SetMembers sets
        /// the current count and the leader name.
        /// </summary>
        public void Init(AllianceEntryVO allianceInfo)
        {
            if (AllianceName != null)
            {
                AllianceName.text = allianceInfo.Name;
            }

            if (MemberCount != null)
            {
                MemberCount.MaxValue = allianceInfo.MaxMemberCount;
            }
        }

        /// <summary>
        /// Replaces every view-data entry, which drops the previous expanded state. If several
        /// members hold Leader rank, the last one in the list is shown as leader; if none does, the
        /// previous leader name stays.
        /// </summary>
        public void SetMembers(List<AllianceMemberVO> members,
            AllianceMemberPermission myPermissions)
        {
            ShowLoadingAnimation(false);
            MyPermissions = myPermissions;

            SetMemberCount(members.Count);

            viewDatas = new List<AllianceMemberListEntryViewData>();
            for (var i = 0; i < members.Count; i++)
            {
                AllianceMemberVO member = members[i];

                if (member.Rank == (int)ServerAllianceRank.Leader)
                {
                    SetLeaderName(member.Name);
                }

                viewDatas.Add(new AllianceMemberListEntryViewData { MemberData = member });
            }

            // If the scroller is inactive or disabled, no reload happens here, and the new
            // viewDatas are only read on a later reload.
            ReloadData();
        }

        /// <summary>
        /// The loading animation and the content container are always switched to opposite states.
        /// </summary>
        public void ShowLoadingAnimation(bool isLoadingAnimationVisible)
        {
            if (LoadingAnimationContainer != null)
            {
                LoadingAnimationContainer.SetActive(isLoadingAnimationVisible);
            }

            if (ContentContainer != null)
            {
                ContentContainer.SetActive(!isLoadingAnimationVisible);
            }
        }

        /// <summary>
        /// Registers this object as the scroller's delegate and recycle hook, hides both templates
        /// so they never show as rows themselves, and starts in the loading state.
        /// </summary>
        protected void Awake()
        {
            if (AssetProvider.Instance != null)
            {
                AssetProvider.Instance.GetAsset<IconsConfiguration>("IconsConfiguration", x => { iconsConfiguration = x; });
            }

            if (Scroller != null)
            {
                Scroller.Delegate = this;
                Scroller.cellViewWillRecycle = OnCellViewWillRecycle;
            }

            if (EntryTemplate != null)
            {
                EntryTemplate.gameObject.SetActive(false);
            }

            if (ExpandedEntryTemplate != null)
            {
                ExpandedEntryTemplate.gameObject.SetActive(false);
            }

            ShowLoadingAnimation(true);
        }

        private void OnCellViewWillRecycle(EnhancedScrollerCellView cellView)
        {
            var memberEntryInView = cellView as AllianceMemberListEntryView;

            if (memberEntryInView != null)
            {
                memberEntryInView.Clicked -= OnEntryClicked;
                memberEntryInView.Kick -= OnKick;
                memberEntryInView.Promote -= OnPromote;
                memberEntryInView.Demote -= OnDemote;
            }
        }

        private void OnDemote(AllianceMemberListEntryView entryView)
        {
            // entryView.dataIndex is the index the scroller gave the cell when it requested it, so
            // it points into the current viewDatas; the kick and promote handlers resolve the
            // member the same way.
            AllianceMemberListEntryViewData viewData = viewDatas[entryView.dataIndex];

            var eventHandler = DemoteMember;
            if (eventHandler != null)
            {
                eventHandler(viewData.MemberData);
            }
        }

        /// <summary>
        /// Clicking the row that is already expanded does nothing, so a row cannot be collapsed by
        /// clicking it again. Otherwise every row is collapsed, the clicked row is expanded, and
        /// the scroller is reloaded so sizes and templates are queried again. The scroll position
        /// is saved before the reload and restored after it, so the view stays where it was.
        /// </summary>
        private void OnEntryClicked(AllianceMemberListEntryView entryView)
        {
            AllianceMemberListEntryViewData viewData = viewDatas[entryView.dataIndex];

            if (viewData.IsExpanded)
            {
                return;
            }

            for (var i = 0; i < viewDatas.Count; i++)
            {
                AllianceMemberListEntryViewData otherViewData = viewDatas[i];
                otherViewData.IsExpanded = false;
            }

            viewData.IsExpanded = true;

            float previousPosition = Scroller.ScrollPosition;
            Scroller.ReloadData();
            Scroller.ScrollPosition = previousPosition;
        }

        private void OnKick(AllianceMemberListEntryView entryView)
        {
            AllianceMemberListEntryViewData viewData = viewDatas[entryView.dataIndex];

            var eventHandler = KickMember;
            if (eventHandler != null)
            {
                eventHandler(viewData.MemberData);
            }
        }

        private void OnPromote(AllianceMemberListEntryView entryView)
        {
            AllianceMemberListEntryViewData viewData = viewDatas[entryView.dataIndex];

            var eventHandler = PromoteMember;
            if (eventHandler != null)
            {
                eventHandler(viewData.MemberData);
            }
        }

        private void SetLeaderName(string leaderName)
        {
            if (LeaderName != null)
            {
                LeaderName.text = leaderName;
            }
        }

        private void SetMemberCount(int count)
        {
            if (MemberCount != null)
            {
                MemberCount.Value = count;
            }
        }

        private void ReloadData()
        {
            if (Scroller != null && Scroller.isActiveAndEnabled)
            {
                Scroller.ReloadData();
            }
        }
    }
}
