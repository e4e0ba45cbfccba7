/*
 * Keeps at most one TabView from a serialized list shown. Awake subscribes to every tab's Clicked
 * event and selects the first tab, and OnDestroy unsubscribes.
 */
using System.Collections.Generic;

using UnityEngine;

namespace com.elroria.actionRTS.commons.ui.view.views
{
	public class TabGroupView : MonoBehaviour
	{
		public TabView CurrentTab { get; private set; }

		[SerializeField]
		protected List<TabView> Tabs;

		public void SelectTab(TabView tabView)
		{
			// Selecting the current tab does nothing, and selecting null hides every tab and
			// leaves none current.
			if (this.CurrentTab == tabView) { return; }
			this.CurrentTab = tabView;

			foreach (var tab in Tabs)
			{
				tab.Hide();
			}

			if (this.CurrentTab != null)
			{
				this.CurrentTab.Show();
			}
		}

		protected void Awake()
		{
			foreach (var tab in Tabs)
			{
				tab.Clicked += this.OnTabClicked;
			}

			if(Tabs.Count > 0)
			{
				SelectTab(Tabs[0]);
			}
		}

		protected void OnDestroy()
		{
			foreach (var tab in Tabs)
			{
				tab.Clicked -= this.OnTabClicked;
			}
		}

		private void OnTabClicked(TabView tabView)
		{
			this.SelectTab(tabView);
		}
	}
}
