/*
 * Drives the alliance dialog, which has a landing view plus member list, chat and management pages
 * switched through a DialogPageGroup. Init hands the alliance info to each child view that is
 * assigned. SetPage maps the enum to a page. While any page is open, closing only clears the page,
 * so dismissing the dialog from a page takes two steps. Page changes are watched to raise
 * UpdateMemberList when the member list opens and ChatClosed when the chat is left.
 */
using System;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.contexts.main.alliances.controller.enums;
using com.elroria.actionRTS.contexts.main.alliances.vos;
using com.elroria.actionRTS.ui.view.views;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace com.elroria.actionRTS.contexts.main.alliances.view.views
{
	public class AllianceDialogView : DialogScreenView
	{
		#region Events

		public event Action UpdateMemberList;
		public event Action ChatClosed;

		#endregion


		[SerializeField]
		public AllianceChatView Chat;

		[SerializeField]
		protected DialogPageView ChatPage;

		[SerializeField]
		protected Button CloseButton;

		[SerializeField]
		protected DialogPageGroupView DialogPageGroup;

		[SerializeField]
		public AllianceLandingPageView LandingPage;

		[SerializeField]
		public AllianceManagementView Management;

		[SerializeField]
		protected DialogPageView ManagementPage;

		[SerializeField]
		public AllianceMemberListView MemberList;

		[SerializeField]
		protected DialogPageView MemberListPage;


		#region Interface

		/// <summary>
		/// When a page is open, SetPage(null) clears it. Otherwise the override below runs, finds
		/// no open page, and reaches the base close.
		/// </summary>
		public void GoBackOrClose()
		{
			if (DialogPageGroup.IsPageOpen)
			{
				DialogPageGroup.SetPage(null);
			}
			else
			{
				OnCloseButtonClicked();
			}
		}

		public void Init(AllianceEntryVO allianceInfo)
		{
			if (LandingPage != null)
			{
				LandingPage.Init(allianceInfo);
			}
			if (Management != null)
			{
				Management.Init(allianceInfo);
			}
			if (MemberList != null)
			{
				MemberList.Init(allianceInfo);
			}
			if (Chat != null)
			{
				Chat.Init(allianceInfo);
			}
		}

		public void SetPage(AllianceDialogPage dialogPage)
		{
			// Enum values not listed in the switch leave pageView null, so the call below is
			// skipped and the current page stays.
			DialogPageView pageView = null;

			switch (dialogPage)
			{
				case AllianceDialogPage.MemberList:
					pageView = MemberListPage;
					break;
				case AllianceDialogPage.Chat:
					pageView = ChatPage;
					break;
				case AllianceDialogPage.Management:
					pageView = ManagementPage;
					break;
			}

			if (pageView != null)
			{
				DialogPageGroup.SetPage(pageView);
			}
		}

		#endregion



		protected override void Awake()
		{
			base.Awake();

			// The listener is the override below, so the open-page guard also applies to button
			// clicks.
			CloseButton.onClick.AddListener(OnCloseButtonClicked);
			if (DialogPageGroup != null)
			{
				DialogPageGroup.ActivePageChanged += OnActivePageChanged;
			}
		}

		protected override void OnCloseButtonClicked()
		{
			// Ignores close while a sub page is open. GoBackOrClose clears the page first.
			if (DialogPageGroup.IsPageOpen)
			{
				return;
			}

			base.OnCloseButtonClicked();
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();

			CloseButton.onClick.RemoveListener(OnCloseButtonClicked);

			if (DialogPageGroup != null)
			{
				// Matches the subscription in Awake under the same null check.
				DialogPageGroup.ActivePageChanged -= OnActivePageChanged;
			}
		}


		private void OnActivePageChanged(DialogPageView newActivePage, DialogPageView oldActivePage)
		{
			// Opening the member list asks for fresh data; leaving the chat page raises
			// ChatClosed, whichever page opens next.
			if (newActivePage == MemberListPage)
			{
				OnUpdateMemberList();
			}
			if (oldActivePage == ChatPage)
			{
				OnChatClosed();
			}
		}

		private void OnChatClosed()
		{
			var chatClosedEvent = ChatClosed;
			if (chatClosedEvent != null)
			{
				chatClosedEvent();
			}
		}

		private void OnUpdateMemberList()
		{
			var updateMemberListEvent = UpdateMemberList;
			if (updateMemberListEvent != null)
			{
				updateMemberListEvent();
			}
		}
	}
}
