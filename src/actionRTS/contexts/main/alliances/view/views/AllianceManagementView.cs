/*
 * Management page with the alliance name, an editable description and a leave button. The
 * description box is disabled in Awake and made editable only through CanEditDescription, and
 * submitted text is raised as ChangeDescription. The edit button raises
 * EditDescriptionWithoutPermission only when permission is missing. The leave button raises Leave.
 * Init can be called again to refresh the name and description.
 */
using System;
using com.elroria.actionRTS.commons.ui.view.utils;
using com.elroria.actionRTS.contexts.main.alliances.vos;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace com.elroria.actionRTS.contexts.main.alliances.view.views
{
	public class AllianceManagementView : MonoBehaviour
	{
		#region Events

		public event Action Leave;
		public event Action<string> ChangeDescription;
		public event Action EditDescriptionWithoutPermission;

		#endregion



		[SerializeField]
		protected EditTextBox AllianceDescription;

		[SerializeField]
		protected Text AllianceName;

		[SerializeField]
		protected Button EditDescriptionButton;

		[SerializeField]
		protected Button LeaveButton;


		private bool canEditDescription;
		public bool CanEditDescription
		{
			get { return canEditDescription; }
			set
			{
				// Same-value sets return early. Since the field starts false and Awake disabled
				// the box, a first false leaves it disabled.
				if (value == canEditDescription)
				{
					return;
				}

				canEditDescription = value;
				if (AllianceDescription != null)
				{
					AllianceDescription.enabled = canEditDescription;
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

			// Routed through SetDescription so the null check on the box is shared.
			SetDescription(allianceInfo.Description);

			if (EditDescriptionButton != null)
			{
				// The edit button is shown after Init; its handler reports a missing permission.
				EditDescriptionButton.gameObject.SetActive(true);
			}
		}

		public void SetDescription(string description)
		{
			if (AllianceDescription != null)
			{
				AllianceDescription.Text = description;
			}
		}

		#endregion



		protected void Awake()
		{
			if (LeaveButton != null)
			{
				LeaveButton.onClick.AddListener(OnLeave);
			}
			if (AllianceDescription != null)
			{
				AllianceDescription.ChangeText += OnChangeDescription;
				// Starts disabled to match canEditDescription's default of false.
				AllianceDescription.enabled = false;
			}
			if (EditDescriptionButton != null)
			{
				EditDescriptionButton.onClick.AddListener(OnEditDescription);
			}
		}

		protected void OnDestroy()
		{
			if (LeaveButton != null)
			{
				LeaveButton.onClick.RemoveListener(OnLeave);
			}
			if (EditDescriptionButton != null)
			{
				EditDescriptionButton.onClick.RemoveListener(OnEditDescription);
			}
			if (AllianceDescription != null)
			{
				AllianceDescription.ChangeText -= OnChangeDescription;
			}
		}


		private void OnChangeDescription(string newDescription)
		{
			var changeDescriptionEvent = ChangeDescription;
			if (changeDescriptionEvent != null)
			{
				changeDescriptionEvent(newDescription);
			}
		}

		private void OnEditDescription()
		{
			// With permission the handler does nothing itself.
			if (!CanEditDescription)
			{
				OnEditDescriptionWithoutPermission();
			}
		}

		private void OnEditDescriptionWithoutPermission()
		{
			var editDescriptionWithoutPermissionEvent = EditDescriptionWithoutPermission;
			if (editDescriptionWithoutPermissionEvent != null)
			{
				editDescriptionWithoutPermissionEvent();
			}
		}

		private void OnLeave()
		{
			var leaveEvent = Leave;
			if (leaveEvent != null)
			{
				leaveEvent();
			}
		}
	}
}
