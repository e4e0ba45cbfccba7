/*
 * Feeds a list of alliances to an EnhancedScroller as its delegate. Init keeps the caller's list
 * and its count. GetCellView uses the recommended template for row 0 when UseRecommendedEntry is
 * set, and the template for every other row. Click handlers are added per handed-out cell and
 * removed on recycle, and clicks map through dataIndex to AllianceClicked. Reloads requested while
 * the object is inactive are deferred until it is enabled.
 */
using System;
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.alliances.vos;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace com.elroria.actionRTS.contexts.main.alliances.view.views
{
	public class AllianceListView : MonoBehaviour, IEnhancedScrollerDelegate
	{
		#region Events

		public event Action<AllianceEntryVO> AllianceClicked;

		#endregion



		/// <summary>
		/// Fixed at Init or Clear, so items added to the list later are not shown until Init runs
		/// again.
		/// </summary>
		public int MaxEntries { get; private set; }

		public bool UseRecommendedEntry { get; private set; }


		[SerializeField]
		protected AllianceListEntryView EntryTemplate;

		[SerializeField]
		protected AllianceListEntryView RecommendedAlliance;

		[SerializeField]
		protected EnhancedScroller Scroller;


		private List<AllianceEntryVO> viewDatas;

		private bool reloadPending;


		#region Interface

		/// <summary>
		/// Init must have run first, since viewDatas is only set there.
		/// </summary>
		public void Clear()
		{
			MaxEntries = 0;

			for (int i = 0; i < viewDatas.Count; i++)
			{
				var entry = viewDatas[i];

				entry.Reset();
			}

			UpdateEntries();
		}

		public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
		{
			// With useRecommendedEntry true, row 0 uses RecommendedAlliance and rows 1 and up use
			// EntryTemplate. GetCellViewSize must apply the same test so each size matches its
			// cell.
			AllianceListEntryView entryPrefab = (dataIndex == 0 && UseRecommendedEntry ? RecommendedAlliance : EntryTemplate);
			var entryView = (AllianceListEntryView)scroller.GetCellView(entryPrefab);
			entryView.gameObject.SetActive(true);

			var viewData = viewDatas[dataIndex];

			entryView.name = "Alliance " + viewData.Name;
			entryView.Init(viewData);
			// A handler is added each time a cell is handed out. OnCellViewWillRecycle removes it
			// so reused cells do not pile up handlers.
			entryView.Clicked += OnEntryClicked;

			return entryView;
		}

		public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
		{
			return (dataIndex == 0 && UseRecommendedEntry ? RecommendedAlliance.Height : EntryTemplate.Height);
		}

		public int GetNumberOfCells(EnhancedScroller scroller)
		{
			return MaxEntries;
		}

		public void Init(List<AllianceEntryVO> entries, bool useRecommendedEntry)
		{
			MaxEntries = entries.Count;
			UseRecommendedEntry = useRecommendedEntry;

			viewDatas = entries;
			UpdateEntries();
		}

		#endregion



		protected void Awake()
		{
			// Templates are hidden, and GetCellView activates each cell it returns.
			EntryTemplate.gameObject.SetActive(false);
			RecommendedAlliance.gameObject.SetActive(false);

			Scroller.Delegate = this;
			Scroller.cellViewWillRecycle = OnCellViewWillRecycle;
		}

		protected void Start()
		{
			UpdateEntries();
		}

		protected void OnEnable()
		{
			if (reloadPending)
			{
				UpdateEntries();
			}
		}


		private void OnAllianceClicked(AllianceEntryVO alliance)
		{
			var allianceClickedEvent = AllianceClicked;
			if (allianceClickedEvent != null)
			{
				allianceClickedEvent(alliance);
			}
		}

		private void OnCellViewWillRecycle(EnhancedScrollerCellView cellView)
		{
			var entryView = cellView as AllianceListEntryView;
			if (entryView != null)
			{
				entryView.Clicked -= OnEntryClicked;
			}
		}

		private void OnEntryClicked(AllianceListEntryView entryView)
		{
			// The cell's dataIndex indexes straight into viewDatas.
			var entry = viewDatas[entryView.dataIndex];
			OnAllianceClicked(entry);
		}

		private void UpdateEntries()
		{
			// Reload is deferred while inactive; Start or OnEnable reloads once the object is enabled.
			if (!isActiveAndEnabled)
			{
				reloadPending = true;
				return;
			}

			reloadPending = false;
			Scroller.ReloadData();
		}
	}
}
