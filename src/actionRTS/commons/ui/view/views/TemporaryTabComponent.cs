/*
 * A tab used by ShopDialogView. ShowTab and HideTab toggle the tab panel, the IsTabCurrentlyOpen
 * flag and the IsSelected flag on the button's animator, and InitTab routes button clicks to one
 * stored action that receives this component.
 */
using com.elroria.actionRTS.localization.view.views;
using com.elroria.actionRTS.ui.view.mediators;
using com.elroria.actionRTS.ui.view.views;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace com.elroria.actionRTS.commons.ui.view.views
{
	public class TemporaryTabComponent : MonoBehaviour
	{
		public string TabId;
		public Button Tab;
		public Text TabText;
		public PanelScreenView TabPanel;
        public bool IsDefaultTab = false;
		public bool IsTabCurrentlyOpen =false;

		/// <summary>
		/// Replaced on each InitTab call; while it is null, clicks do nothing.
		/// </summary>
		UnityAction<TemporaryTabComponent> OnTabTapped;

		public void ShowTab()
		{
			IsTabCurrentlyOpen = true;
			// TabPanel is optional, but Tab must be assigned because its animator is read without
			// a null check on Tab.
			if (TabPanel != null) {
				TabPanel.gameObject.SetActive (true);
			}

			if (this.Tab.animator != null)
			{
				this.Tab.animator.SetBool("IsSelected", true);
			}
		}

		public void HideTab()
		{
			IsTabCurrentlyOpen = false;
			if (TabPanel != null)
			{
				TabPanel.gameObject.SetActive (false);
			}

			if (this.Tab.animator != null)
			{
				this.Tab.animator.SetBool("IsSelected", false);
			}
		}

		/// <summary>
		/// The tab is enabled again on every call, undoing a lock set by ShopDialogView. Repeated
		/// calls keep a single click listener, which invokes only the newest action.
		/// </summary>
		public void InitTab(UnityAction<TemporaryTabComponent> onTapped)
		{
			this.Tab.enabled = true;
			this.Tab.interactable = true;

			this.OnTabTapped = onTapped;
			this.Tab.onClick.RemoveListener (InvokeTabTapped);
			this.Tab.onClick.AddListener (InvokeTabTapped);

		}

		private void InvokeTabTapped()
		{
			if(OnTabTapped != null)
			{
				OnTabTapped(this);
			}
		}
	}
}
