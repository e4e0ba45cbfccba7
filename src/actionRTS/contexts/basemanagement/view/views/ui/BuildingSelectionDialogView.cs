/*
 * Lists buildings as clones of a hidden row template under the scroll content. SetProperties
 * destroys the previous rows and builds one per VO entry, handing each row the click handler
 * stored by SetCallbacks, so SetCallbacks has to run first for rows to report clicks.
 * GetBuildingInfo finds a built row by its level id.
 */
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui.vos;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using com.elroria.actionRTS.ui.view.views;

namespace com.elroria.actionRTS.contexts.basemanagement.view.views.ui
{
	public class BuildingSelectionDialogView : DialogScreenView {
		/// <summary>
		/// The list reference is readonly, but its contents are replaced on every SetProperties.
		/// </summary>
		public readonly List<BuildingInfoView> buildingInfoViews = new List<BuildingInfoView>();

		[SerializeField]
		protected Text Title;

		[SerializeField]
		protected Text Description;

		[SerializeField]
		protected Button BackButton;

		[SerializeField]
		protected Button HelpButton;

		[SerializeField]
		protected ScrollRect ScrollRect;

		[SerializeField]
		protected BuildingInfoView BuildingInfoTemplate;

		[SerializeField]
		protected Button CancelButton;

		private UnityAction<int> onBuildingClick;
		public static BuildingSelectionDialogView Instance { get; private set; }

		protected override void Awake()
		{
			base.Awake ();
			Instance = this;
			// The template stays inactive so it never shows as a row, and each clone is activated
			// explicitly.
			BuildingInfoTemplate.gameObject.SetActive(false);
		}

		public void SetCallbacks(UnityAction onBack, UnityAction onHelp, UnityAction onCancel, UnityAction<int> onBuilding)
		{
			BackButton.onClick.AddListener (onBack);
			HelpButton.onClick.AddListener (onHelp);
			CancelButton.onClick.AddListener (onCancel);
			onBuildingClick = onBuilding;
		}

		public void SetProperties(BuildingSelectionDialogPropertiesVO properties)
		{
			ClearBuildingInfoViews();
			for (int i = 0; i < properties.Buildings.Count; i++) 
			{
				BuildingInfoPropertiesVO building = properties.Buildings[i];
				AddBuildingInfoView(building);
			}
		}

		public BuildingInfoView GetBuildingInfo(int buildingID)
		{
			for (int i = 0; i < buildingInfoViews.Count; i++) 
			{
				// Returns the first row with that id, or null when none matches.
				if (buildingInfoViews [i].BuildingLevelId == buildingID)
					return buildingInfoViews [i];
			}
			return null;
		}

		private void AddBuildingInfoView(BuildingInfoPropertiesVO buildingInfo) {
			BuildingInfoView buildingInfoView = Instantiate(BuildingInfoTemplate)as BuildingInfoView;
			if (buildingInfoView != null) {
				buildingInfoView.transform.SetParent(ScrollRect.content, false);
				buildingInfoView.gameObject.SetActive(true);
				buildingInfoView.Init(buildingInfo);
				buildingInfoView.SetCallback(onBuildingClick);
				buildingInfoViews.Add(buildingInfoView);
			}
		}

		private void ClearBuildingInfoViews() {
			for (int i = 0; i < buildingInfoViews.Count; i++) {
				// Destroy takes effect at the end of the frame, but the list is cleared right away
				// so lookups no longer return old rows.
				Destroy(buildingInfoViews[i].gameObject);
			}

			buildingInfoViews.Clear();
		}
	}
}
