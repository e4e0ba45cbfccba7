/*
 * One scroller cell for an alliance: it shows the name and the member count as current out of max,
 * and passes itself with Clicked so the list can look up the cell's dataIndex. Height is read by
 * the list to size the cell.
 */
using System;
using com.elroria.actionRTS.contexts.main.alliances.vos;
using com.elroria.actionRTS.localization.view.views;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace com.elroria.actionRTS.contexts.main.alliances.view.views
{
	public class AllianceListEntryView : EnhancedScrollerCellView
	{
		#region Events

		public event Action<AllianceListEntryView> Clicked;

		#endregion



		[SerializeField]
		public float Height;

		[SerializeField]
		protected Button Button;

		[SerializeField]
		protected NumberProgressLocalizer MemberCount;

		[SerializeField]
		protected Text Name;


		#region Interface

		public void Init(AllianceEntryVO entryVO)
		{
			// Name is used without a null check, while MemberCount is optional.
			Name.text = entryVO.Name;

			if (MemberCount != null)
			{
				MemberCount.Value = entryVO.CurrentMemberCount;
				MemberCount.MaxValue = entryVO.MaxMemberCount;
			}
		}

		#endregion



		protected void Awake()
		{
			Button.onClick.AddListener(OnClicked);
		}

		protected void OnDestroy()
		{
			Button.onClick.RemoveListener(OnClicked);
		}


		private void OnClicked()
		{
			var clickedEvent = Clicked;
			if (clickedEvent != null)
			{
				clickedEvent(this);
			}
		}
	}
}
