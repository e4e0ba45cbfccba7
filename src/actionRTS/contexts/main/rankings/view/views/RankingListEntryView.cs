/*
 * Scroller cell that renders one ranking row from a ViewData object held by RankingListView. Init
 * binds the cell to that object, and RefreshCellView copies the object's current values into the
 * labels, so the scroller can refresh a reused cell after the data changes. Height is the row size
 * the list reports to the scroller.
 */
using com.elroria.actionRTS.localization.view.views;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

namespace com.elroria.actionRTS.contexts.main.rankings.view.views
{
    public class RankingListEntryView : EnhancedScrollerCellView
    {
        public float Height = 130f;
        public class ViewData
        {
            public bool IsHighlighted { get; set; }
            public int Level { get; set; }
            public string PlayerName { get; set; }
            public string AllianceName { get; set; }
            public int Rank { get; set; }
            public long Score { get; set; }
            /// <summary>
            /// Clears everything except Rank, so a slot keeps its position number while its content
            /// waits for a new page.
            /// </summary>
            public void Reset()
            {
                Level = 0;
                PlayerName = string.Empty;
                AllianceName = string.Empty;
                Score = 0;
                IsHighlighted = false;
            }
        }

        [SerializeField]
        protected Text AllianceName;
        [SerializeField]
        protected GameObject Highlight;
        [SerializeField]
        protected NumberLocalizer Level;
        [SerializeField]
        protected Text PlayerName;
        [SerializeField]
        protected NumberLocalizer Points;
        [SerializeField]
        protected NumberLocalizer Rank;

        private ViewData viewData;

        public void Init(ViewData data)
        {
            viewData = data;
            RefreshCellView();
        }

        public override void RefreshCellView()
        {
            Rank.Value = viewData.Rank;
            PlayerName.text = viewData.PlayerName;
            Level.Value = viewData.Level;
            Points.Value = viewData.Score;
            // A row with no alliance hides the alliance label rather than showing an empty one.
            if (string.IsNullOrEmpty(viewData.AllianceName))
            {
                AllianceName.gameObject.SetActive(false);
            }
            else
            {
                AllianceName.gameObject.SetActive(true);
                AllianceName.text = viewData.AllianceName;
            }
            // The highlight object may be absent; without it the highlight flag is ignored.
            if (Highlight != null)
            {
                Highlight.SetActive(viewData.IsHighlighted);
            }
        }
    }
}
