/*
 * Shows the alliance name and an announcement in an EditTextBox. The box is disabled in Awake and
 * becomes editable only through CanEditAnnouncement, and submitted text is raised as
 * ChangeAnnouncement. Pressing the edit button without permission raises
 * EditAnnouncementWithoutPermission. With permission the button's handler does nothing itself.
 */
using System;
using com.elroria.actionRTS.commons.ui.view.utils;
using com.elroria.actionRTS.contexts.main.alliances.vos;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace com.elroria.actionRTS.contexts.main.alliances.view.views
{
	public class AllianceLandingPageView : MonoBehaviour
	{
		#region Events

		public event Action EditAnnouncementWithoutPermission;
		public event Action<string> ChangeAnnouncement;

		#endregion



		[SerializeField]
		protected Text AllianceName;

		[SerializeField]
		protected EditTextBox Announcement;

		[SerializeField]
		protected Button AnnouncementEditButton;


		private bool canEditAnnouncement;
		public bool CanEditAnnouncement
		{
			get { return canEditAnnouncement; }
			set
			{
				// Same-value sets return early. Because the field starts false and Awake already
				// disabled the box, a first set to false leaves the box untouched and still
				// disabled.
				if (value == canEditAnnouncement)
				{
					return;
				}

				canEditAnnouncement = value;
				if (Announcement != null)
				{
					Announcement.enabled = canEditAnnouncement;
				}
			}
		}


		#region Interface

		public void Init(AllianceEntryVO allianceInfo)
		{
			if (AllianceName != null)
			{
				AllianceName.text = allianceInfo.Name;
			}
		}

		public void SetAnnouncement(string announcement)
		{
			if (Announcement != null)
			{
				Announcement.Text = announcement;
			}
		}

		#endregion



		protected void Awake()
		{
			if (Announcement != null)
			{
				Announcement.ChangeText += OnChangeAnnouncement;
				// Starts disabled to match canEditAnnouncement's default of false.
				Announcement.enabled = false;
			}

			if (AnnouncementEditButton != null)
			{
				AnnouncementEditButton.onClick.AddListener(OnAnnouncementEditButtonClicked);
			}
		}

		protected void OnDestroy()
		{
			if (Announcement != null)
			{
				Announcement.ChangeText -= OnChangeAnnouncement;
			}

			if (AnnouncementEditButton != null)
			{
				AnnouncementEditButton.onClick.RemoveListener(OnAnnouncementEditButtonClicked);
			}
		}


		private void OnAnnouncementEditButtonClicked()
		{
			// Only the no-permission case is handled here.
			if (!CanEditAnnouncement)
			{
				OnEditAnnouncementWithoutPermission();
			}
		}

		private void OnChangeAnnouncement(string newAnnouncement)
		{
			var changeAnnouncementEvent = ChangeAnnouncement;
			if (changeAnnouncementEvent != null)
			{
				changeAnnouncementEvent(newAnnouncement);
			}
		}

		private void OnEditAnnouncementWithoutPermission()
		{
			var editAnnouncementWithoutPermissionEvent = EditAnnouncementWithoutPermission;
			if (editAnnouncementWithoutPermissionEvent != null)
			{
				editAnnouncementWithoutPermissionEvent();
			}
		}
	}
}
