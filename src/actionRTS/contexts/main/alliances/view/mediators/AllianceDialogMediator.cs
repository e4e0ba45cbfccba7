/*
 * Runs the alliance dialog: it passes user actions from the view and its subpages (landing page,
 * member list, management, chat) out as request signals, and turns the matching confirm signals
 * into view updates, warning alerts or error logs. OnDialogRegister attaches every listener and
 * then asks for the alliance internals, and OnDialogRemove detaches the same set.
 * OnPropertiesUpdate fills the view from the dialog properties. Kick, promote, demote and leave
 * first open a confirmation dialog, and only its yes button sends the request. A successful kick
 * or rank change reloads the member list through GetAllianceMembersSignal.
 */
using com.elroria.actionRTS.contexts.main.alliances.controller.enums;
using com.elroria.actionRTS.contexts.main.alliances.controller.services;
using com.elroria.actionRTS.contexts.main.alliances.controller.signals;
using com.elroria.actionRTS.contexts.main.alliances.controller.signals.network;
using com.elroria.actionRTS.contexts.main.alliances.controller.signals.network.vos;
using com.elroria.actionRTS.contexts.main.alliances.view.mediators.vos;
using com.elroria.actionRTS.contexts.main.alliances.view.signals.logic;
using com.elroria.actionRTS.contexts.main.alliances.view.signals.network;
using com.elroria.actionRTS.contexts.main.alliances.view.signals.network.vos;
using com.elroria.actionRTS.contexts.main.alliances.view.views;
using com.elroria.actionRTS.contexts.main.alliances.vos;
using com.elroria.actionRTS.contexts.main.chats.view.vos;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.signals;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.entities;
using com.elroria.actionRTS.ui.view.mediators;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base.vos;
using System.Collections;
using com.elroria.actionRTS.commons.ui.signals;
using com.elroria.actionRTS.commons.ui.signals.vo;
using com.elroria.actionRTS.commons.ui.utils.enums;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.ggLog;
using com.elroria.actionRTS.localization.vos;
using com.elroria.actionRTS.utils.helpers;
using BackButtonPressedSignal = com.elroria.actionRTS.contexts.main.controller.signals.BackButtonPressedSignal;

namespace com.elroria.actionRTS.contexts.main.alliances.view.mediators
{
	/// <summary>
	/// Mediator between AllianceDialogView and the alliance signals, typed to receive
	/// AllianceDialogPropertiesVO as its screen properties.
	/// </summary>
	public class AllianceDialogMediator : DialogMediator<AllianceDialogView, AllianceDialogPropertiesVO>
	{
    	/// <summary>
    	/// Injected members are filled through their public setters, and the handlers below use
    	/// them without null checks.
    	/// </summary>
    	[Inject]
    	public IAllianceService AllianceService { get; set; }
		[Inject]
    	public BackButtonPressedSignal BackButtonPressedSignal { get; set; }
		[Inject]
    	public ChangeAllianceAnnouncementConfirmSignal ChangeAllianceAnnouncementConfirmSignal { get; set; }
		[Inject]
    	public ChangeAllianceAnnouncementSignal ChangeAllianceAnnouncementSignal { get; set; }
		[Inject]
    	public ChangeAllianceDescriptionConfirmSignal ChangeAllianceDescriptionConfirmSignal { get; set; }
		[Inject]
    	public ChangeAllianceDescriptionSignal ChangeAllianceDescriptionSignal { get; set; }
    	[Inject]
    	public ChangeMemberRankConfirmSignal ChangeMemberRankConfirmSignal { get; set; }
        [Inject]
        public ChatMessageAddedSignal ChatMessageAddedSignal { get; set; }
		[Inject]
    	public DemoteMemberSignal DemoteMemberSignal { get; set; }
    	[Inject]
		public IGameEntityService GameEntityService { get; set; }
		[Inject]
    	public GetAllianceInternalsConfirmSignal GetAllianceInternalsConfirmSignal { get; set; }
		[Inject]
    	public GetAllianceInternalsSignal GetAllianceInternalsSignal { get; set; }
    	[Inject]
    	public GetAllianceMembersConfirmSignal GetAllianceMembersConfirmSignal { get; set; }
    	[Inject]
    	public GetAllianceMembersSignal GetAllianceMembersSignal { get; set; }
		[Inject]
    	public KickMemberConfirmSignal KickMemberConfirmSignal { get; set; }
		[Inject]
    	public KickMemberSignal KickMemberSignal { get; set; }
        [Inject]
        public LeaveAllianceConfirmSignal LeaveAllianceConfirmSignal { get; set; }
		[Inject]
    	public LeaveAllianceSignal LeaveAllianceSignal { get; set; }
    	[Inject]
    	public OpenConfirmationDialogSignal OpenConfirmationDialogSignal { get; set; }
    	[Inject]
    	public PromoteMemberSignal PromoteMemberSignal { get; set; }
		[Inject]
    	public ResetUnreadMessagesCounterSignal ResetUnreadMessagesCounterSignal { get; set; }
		[Inject]
    	public SendChatMessageConfirmSignal SendChatMessageConfirmSignal { get; set; }
	 	[Inject]
    	public SendChatMessageSignal SendChatMessageSignal { get; set; }
    	[Inject]
    	public ShowTextAlertSignal ShowTextAlertSignal { get; set; }

	 	protected override void OnDialogRegister()
		{
			// Confirm listeners are attached before the internals request at the end of this
			// method, so a reply still reaches OnGetAllianceInternalsConfirm even if it is
			// dispatched at once.
			LeaveAllianceConfirmSignal.AddListener(OnLeaveAllianceConfirm);	
			GetAllianceMembersConfirmSignal.AddListener(OnGetAllianceMembersConfirm);
			KickMemberConfirmSignal.AddListener(OnKickMemberConfirm);
			ChangeMemberRankConfirmSignal.AddListener(OnChangeMemberRankConfirm);
			ChangeAllianceDescriptionConfirmSignal.AddListener(OnChangeAllianceDescriptionConfirm);
			ChangeAllianceAnnouncementConfirmSignal.AddListener(OnChangeAllianceAnnouncementConfirm);
			SendChatMessageConfirmSignal.AddListener(OnSendChatMessageConfirm);
			ChatMessageAddedSignal.AddListener(OnChatMessageAdded);
			GetAllianceInternalsConfirmSignal.AddListener(OnGetAllianceInternalsConfirm);
			BackButtonPressedSignal.AddListener(OnBackButtonPressed);

			// View and subpage events are C# events, so each += here has a matching -= in
			// OnDialogRemove; a missing one would keep calling this mediator after removal.
			View.UpdateMemberList += OnUpdateMemberList;
			View.ChatClosed += OnChatClosed;
			View.LandingPage.EditAnnouncementWithoutPermission += OnEditAnnouncementWithoutPermission;
			View.LandingPage.ChangeAnnouncement += OnChangeAnnouncement;
			View.MemberList.KickMember += OnKickMember;
			View.MemberList.PromoteMember += OnPromoteMember;
			View.MemberList.DemoteMember += OnDemoteMember;
			View.Management.EditDescriptionWithoutPermission += OnEditDescriptionWithoutPermission;
			View.Management.ChangeDescription += OnChangeDescription;
			View.Management.Leave += OnLeave;
			// Chat sends go through OnSendChatMessage, which drops empty text before dispatching.
			View.Chat.SendChatMessage += OnSendChatMessage;
			
			// Request data 
			GetAllianceInternalsSignal.Dispatch();
		}

		/// <summary>
		/// Undoes OnDialogRegister exactly: the same ten signal listeners and the same eleven view
		/// event handlers, so a mediator that is registered again does not get every callback
		/// twice.
		/// </summary>
		protected override void OnDialogRemove()
		{
			LeaveAllianceConfirmSignal.RemoveListener(OnLeaveAllianceConfirm);	
			GetAllianceMembersConfirmSignal.RemoveListener(OnGetAllianceMembersConfirm);
			KickMemberConfirmSignal.RemoveListener(OnKickMemberConfirm);
			ChangeMemberRankConfirmSignal.RemoveListener(OnChangeMemberRankConfirm);
			ChangeAllianceDescriptionConfirmSignal.RemoveListener(OnChangeAllianceDescriptionConfirm);
			ChangeAllianceAnnouncementConfirmSignal.RemoveListener(OnChangeAllianceAnnouncementConfirm);
			SendChatMessageConfirmSignal.RemoveListener(OnSendChatMessageConfirm);
			ChatMessageAddedSignal.RemoveListener(OnChatMessageAdded);
			GetAllianceInternalsConfirmSignal.RemoveListener(OnGetAllianceInternalsConfirm);
			BackButtonPressedSignal.RemoveListener(OnBackButtonPressed);

			View.UpdateMemberList -= OnUpdateMemberList;
			View.ChatClosed -= OnChatClosed;
			View.LandingPage.EditAnnouncementWithoutPermission -= OnEditAnnouncementWithoutPermission;
			View.LandingPage.ChangeAnnouncement -= OnChangeAnnouncement;
			View.MemberList.KickMember -= OnKickMember;
			View.MemberList.PromoteMember -= OnPromoteMember;
			View.MemberList.DemoteMember -= OnDemoteMember;
			View.Management.EditDescriptionWithoutPermission -= OnEditDescriptionWithoutPermission;
			View.Management.ChangeDescription -= OnChangeDescription;
			View.Management.Leave -= OnLeave;
			View.Chat.SendChatMessage -= OnSendChatMessage;
		}

		protected override void OnPropertiesUpdate(AllianceDialogPropertiesVO newScreenProperties)
		{
			// Init runs first so that the page switch, permission flags and chat entries below act
			// on a view already bound to this alliance info.
			View.Init(newScreenProperties.AllianceInfo);

			// Switch page if initial page is set
			var initialPage = newScreenProperties.InitialPage;
			// With InitialPage set to None the view keeps whatever page Init left it on.
			if (initialPage != AllianceDialogPage.None)
			{
				View.SetPage(initialPage);
			}

			// Apply player permissions
			var playerPermissions = newScreenProperties.Permissions;
			// Each flag reads one option from the Permissions value; without it the subpage raises
			// its "WithoutPermission" event instead of the change event, which ends in a
			// rank-too-low alert below.
			View.LandingPage.CanEditAnnouncement = playerPermissions.IsOptionSet(AllianceMemberPermission.ChangeAnnouncement);
			View.Management.CanEditDescription = playerPermissions.IsOptionSet(AllianceMemberPermission.ChangePublicDescription);

			// Populate chat with messages 
			View.Chat.ChatMessages.SetEntries(newScreenProperties.ChatMessages);
		}

        /// <summary>
        /// The view decides whether the back button steps back a page or closes the dialog.
        /// </summary>
        private void OnBackButtonPressed()
		{
			View.GoBackOrClose();			
		}

		/// <summary>
		/// Only Success updates the shown announcement; every other status is logged and the user
		/// sees no alert.
		/// </summary>
		private void OnChangeAllianceAnnouncementConfirm(ChangeAllianceAnnouncementConfirmVO vo, CommandStatusEnum status)
		{
			switch (status)
			{
				case CommandStatusEnum.Success:	
					View.LandingPage.SetAnnouncement(vo.Announcement);
					break;
				default:
					GGLog.LogError("Unexpected error when trying to change alliance announcement: " + status, LogMessageType.UserInterface);
					break;
			}
		}

		/// <summary>
		/// UsedBadWord is the only failure shown to the user, as a warning; the description in the
		/// view is left as it was, and other statuses are only logged.
		/// </summary>
		private void OnChangeAllianceDescriptionConfirm(ChangeAllianceDescriptionConfirmVO vo, CommandStatusEnum status)
		{
			switch (status)
			{
				case CommandStatusEnum.Success:
					View.Management.SetDescription(vo.Description);
					break;
				case CommandStatusEnum.UsedBadWord:
					ShowTextAlertSignal.Dispatch(new ShowTextAlertVO
					{
						Type = TextAlertTypeEnum.Warn,
						Text = new TextLocalizeVO
						{
							TextId = "allianceDescription_error_badWord"
						}
					});
					break;
				default:
					GGLog.LogError("Unexpected error when trying to change alliance description: " + status, LogMessageType.UserInterface);
					break;
			}
		}

		/// <summary>
		/// Only forwards the text; the landing page changes once
		/// OnChangeAllianceAnnouncementConfirm gets Success.
		/// </summary>
		private void OnChangeAnnouncement(string newAnnouncement)
		{
			ChangeAllianceAnnouncementSignal.Dispatch(newAnnouncement);
		}

		/// <summary>
		/// Only forwards the text; the management page is updated in
		/// OnChangeAllianceDescriptionConfirm.
		/// </summary>
		private void OnChangeDescription(string newDescription)
		{
			ChangeAllianceDescriptionSignal.Dispatch(newDescription);
		}

		/// <summary>
		/// Shared result handler for both promote and demote requests; Success reloads the whole
		/// member list rather than patching one entry, and the three listed refusals each map to
		/// their own warning text.
		/// </summary>
		private void OnChangeMemberRankConfirm(EmptyConfirmVo vo, CommandStatusEnum status)
		{
			switch (status)
			{
				case CommandStatusEnum.Success:
					GetAllianceMembersSignal.Dispatch();
					break;
				case CommandStatusEnum.NoPermission:
					ShowTextAlertSignal.Dispatch(new ShowTextAlertVO(TextAlertTypeEnum.Warn, "alert_alliance_rankTooLow"));
					break;
				case CommandStatusEnum.RankTooHigh:
					ShowTextAlertSignal.Dispatch(new ShowTextAlertVO(TextAlertTypeEnum.Warn, "alert_alliance_rankHighestReached"));
					break;
				case CommandStatusEnum.RankTooLow:
					ShowTextAlertSignal.Dispatch(new ShowTextAlertVO(TextAlertTypeEnum.Warn, "alert_alliance_rankLowestReached"));
					break;
				default:
					GGLog.LogError("Unexpected error when trying to change member rank: " + status, LogMessageType.UserInterface);
					break;
			}
		}

		/// <summary>
		/// Closing the chat is what resets the unread counter, not opening it.
		/// </summary>
		private void OnChatClosed()
		{
			ResetUnreadMessagesCounterSignal.Dispatch();
		}

		private void OnChatOpened()
		{
			View.Chat.ChatMessages.UpdateEntries(false);
		}

		/// <summary>
		/// New chat messages are appended one at a time, on top of the full list that
		/// OnPropertiesUpdate set.
		/// </summary>
		private void OnChatMessageAdded(ChatMessageVO vo)
		{
			View.Chat.ChatMessages.AddEntry(vo);
		}

		/// <summary>
		/// Builds a yes/no confirmation; the yes callback captures member, so the id and rank sent
		/// are those from when the dialog opened, even if the list reloads in between.
		/// </summary>
		private void OnDemoteMember(AllianceMemberVO member)
		{
			var openConfirmationDialogVo = new OpenConfirmationDialogVO()
			{
				Title = "alliance_confirmation_demote_title",
			};
			openConfirmationDialogVo.AddDescription("alliance_confirmation_demote_content", new Hashtable { { "{PLAYERNAME}", member.Name } });
			openConfirmationDialogVo.AddButton("generic_button_no", true);
			openConfirmationDialogVo.AddButton("generic_button_yes", false, () =>
			{
				DemoteMemberSignal.Dispatch(new DemoteMemberVo
				{
					MemberId = member.Id,
					MemberRank = member.Rank
				});
			});
			OpenConfirmationDialogSignal.Dispatch(openConfirmationDialogVo);
		}

		/// <summary>
		/// Announcement and description edits without permission both show the same rank-too-low
		/// warning.
		/// </summary>
		private void OnEditAnnouncementWithoutPermission()
		{
			ShowTextAlertSignal.Dispatch(new ShowTextAlertVO(TextAlertTypeEnum.Warn, "alert_alliance_rankTooLow"));
		}

		private void OnEditDescriptionWithoutPermission()
		{
			ShowTextAlertSignal.Dispatch(new ShowTextAlertVO(TextAlertTypeEnum.Warn, "alert_alliance_rankTooLow"));
		}
		
		/// <summary>
		/// Answer to the request sent at the end of OnDialogRegister; only the announcement is
		/// taken from the result.
		/// </summary>
		private void OnGetAllianceInternalsConfirm(GetAllianceInternalsConfirmVO vo, CommandStatusEnum status)
		{
			switch (status)
			{
				case CommandStatusEnum.Success:	
					View.LandingPage.SetAnnouncement(vo.Announcement);
					break;
				default:
					GGLog.LogError("Unexpected error when getting alliance internals: " + status, LogMessageType.UserInterface);
					break;
			}
		}

		/// <summary>
		/// Failure here also stops the loading animation that OnUpdateMemberList started, so the
		/// list does not spin forever; on success SetMembers gets the current player permissions so
		/// each row can offer only allowed actions.
		/// </summary>
		private void OnGetAllianceMembersConfirm(GetAllianceMembersConfirmVo vo, CommandStatusEnum status)
		{
			// A null result counts as failure even with Success status, and then the log line
			// reports Success.
			if (status != CommandStatusEnum.Success || vo == null)
			{
				GGLog.LogError("Unexpected error when getting alliance members: " + status, LogMessageType.UserInterface);
				View.MemberList.ShowLoadingAnimation(false);
				return;
			}
			View.MemberList.SetMembers(vo.AllianceMembers, AllianceService.GetPlayerPermissions());
		}

		/// <summary>
		/// Picking oneself in the member list is handled as leaving, with the leave confirmation,
		/// and no kick request is sent.
		/// </summary>
		private void OnKickMember(AllianceMemberVO member)
		{
			PlayerEntity ownPlayer = GameEntityService.GetOwnPlayer();
			// Compares the member id with the entity id of the own player's token; GetOwnPlayer
			// must return a player here.
			if (member.Id == ownPlayer.GameEntityToken.EntityId)
			{
				OnLeave();
				return;
			}

			var openConfirmationDialogVo = new OpenConfirmationDialogVO()
			{
				Title = "alliance_confirmation_kick_title",
			};
			openConfirmationDialogVo.AddDescription("alliance_confirmation_kick_content", new Hashtable { { "{PLAYERNAME}", member.Name } });
			openConfirmationDialogVo.AddButton("generic_button_no", true);
			openConfirmationDialogVo.AddButton("generic_button_yes", false, () =>
			{
				KickMemberSignal.Dispatch(new KickMemberVo
				{
					MemberId = member.Id,
					MemberRank = member.Rank
				});
			});
			OpenConfirmationDialogSignal.Dispatch(openConfirmationDialogVo);
		}

		private void OnKickMemberConfirm(EmptyConfirmVo vo, CommandStatusEnum status)
		{
			switch (status)
			{
				case CommandStatusEnum.Success:
					GetAllianceMembersSignal.Dispatch();
					break;
				case CommandStatusEnum.NoPermission:
					ShowTextAlertSignal.Dispatch(new ShowTextAlertVO(TextAlertTypeEnum.Warn, "alert_alliance_rankTooLow"));
					break;
				default:
					GGLog.LogError("Unexpected error when trying to kick member: " + status, LogMessageType.UserInterface);
					break;
			}
		}

		/// <summary>
		/// Builds the leave confirmation from a base description plus at most one extra note; the
		/// yes button sends LeaveAllianceSignal and the result arrives in OnLeaveAllianceConfirm.
		/// </summary>
		private void OnLeave()
		{
			var openConfirmationDialogVo = new OpenConfirmationDialogVO()
			{
				Title = "alliance_confirmation_leave_title",
			};
			openConfirmationDialogVo.AddDescription("alliance_confirmation_leave_content");
			// The else-if means a member count of 1 always wins: with one member and a rank of
			// 136000001 only the last-member note is added.
			if (AllianceService.AllianceMemberCount == 1)
			{
				openConfirmationDialogVo.AddDescription("alliance_confirmation_leave_addtion_lastMember");
			}
			else if (AllianceService.GetPlayerRank() == 136000001)
			{
				openConfirmationDialogVo.AddDescription("alliance_confirmation_leave_addtion_leader");
			}
			openConfirmationDialogVo.AddButton("generic_button_cancel", true);
			openConfirmationDialogVo.AddButton("generic_button_yes", false, () =>
			{
				LeaveAllianceSignal.Dispatch(new LeaveAllianceVo());
			});
			OpenConfirmationDialogSignal.Dispatch(openConfirmationDialogVo);
		}
		
		/// <summary>
		/// A successful leave closes the whole dialog; a failed one leaves it open and only logs.
		/// </summary>
		private void OnLeaveAllianceConfirm(EmptyConfirmVo vo, CommandStatusEnum status)
		{
			switch (status)
			{
				case CommandStatusEnum.Success:	
					Close();
					break;
				default:
					GGLog.LogError("Unexpected error when trying to leave alliance: " + status, LogMessageType.UserInterface);
					break;
			}
		}

		/// <summary>
		/// Same confirmation pattern as demote, with an extra note chosen from the member's current
		/// rank.
		/// </summary>
		private void OnPromoteMember(AllianceMemberVO member)
		{
			var openConfirmationDialogVo = new OpenConfirmationDialogVO()
			{
				Title = "alliance_confirmation_promote_title",
			};
			openConfirmationDialogVo.AddDescription("alliance_confirmation_promote_content", new Hashtable { { "{PLAYERNAME}", member.Name } });
			// Only the ranks 136000003 and 136000002 add a note, and the second also puts the
			// player name into its text; any other rank gets only the base description.
			switch (member.Rank)
			{
				case 136000003:
					openConfirmationDialogVo.AddDescription("alliance_confirmation_promote_addition_officer");
					break;
				case 136000002:
					openConfirmationDialogVo.AddDescription("alliance_confirmation_promote_addition_leader", new Hashtable { { "{PLAYERNAME}", member.Name } });
					break;
			}
			openConfirmationDialogVo.AddButton("generic_button_no", true);
			openConfirmationDialogVo.AddButton("generic_button_yes", false, () =>
			{
				PromoteMemberSignal.Dispatch(new PromoteMemberVo
				{
					MemberId = member.Id,
					MemberRank = member.Rank
				});
			});
			OpenConfirmationDialogSignal.Dispatch(openConfirmationDialogVo);	
		}
		
		/// <summary>
		/// Null or empty text is dropped here and never sent.
		/// </summary>
		private void OnSendChatMessage(string message)
		{
			if (string.IsNullOrEmpty(message)) return;
			SendChatMessageSignal.Dispatch(message);
		}

		/// <summary>
		/// Success needs no work here, because sent messages are not added locally; the list is
		/// filled through ChatMessageAddedSignal.
		/// </summary>
		private void OnSendChatMessageConfirm(EmptyConfirmVo vo, CommandStatusEnum status)
		{
			switch (status)
			{
				case CommandStatusEnum.Success:
					break;
				default:
					GGLog.LogError("Unexpected error when trying to send chat message: " + status, LogMessageType.UserInterface);
					break;
			}
		}
		
		/// <summary>
		/// Starts the loading animation before the request; OnGetAllianceMembersConfirm stops it on
		/// failure.
		/// </summary>
		private void OnUpdateMemberList()
		{
			View.MemberList.ShowLoadingAnimation(true);
			GetAllianceMembersSignal.Dispatch();
		}
	}
}
