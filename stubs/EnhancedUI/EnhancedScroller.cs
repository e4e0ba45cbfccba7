// Stand-in for the EnhancedScroller asset (EnhancedUI.EnhancedScroller): a list scroller that asks its delegate for cells,
// recycles cell views per template and keeps a scroll position. Not virtualised: every cell is active after ReloadData.
// The delegate interface and delegate types come from src/EnhancedUI.
using System.Collections.Generic;
using UnityEngine;

namespace EnhancedUI.EnhancedScroller {
    public class EnhancedScrollerCellView : MonoBehaviour {
        /// <summary>Index of the data item this cell shows.</summary>
        public int dataIndex;
        public int cellIndex;

        /// <summary>Called by EnhancedScroller.RefreshActiveCellViews; cells override it to redraw from their data.</summary>
        public virtual void RefreshCellView() { }
    }

    public class EnhancedScroller : MonoBehaviour {
        private readonly List<EnhancedScrollerCellView> active = new List<EnhancedScrollerCellView>();
        private readonly Dictionary<EnhancedScrollerCellView, EnhancedScrollerCellView> templateOf = new Dictionary<EnhancedScrollerCellView, EnhancedScrollerCellView>();
        private readonly List<EnhancedScrollerCellView> recycled = new List<EnhancedScrollerCellView>();
        private float scrollPosition, scrollSize;

        public IEnhancedScrollerDelegate Delegate { get; set; }
        public CellViewWillRecycleDelegate cellViewWillRecycle;

        public int StartDataIndex { get { return active.Count > 0 ? active[0].dataIndex : 0; } }
        public int EndDataIndex { get { return active.Count > 0 ? active[active.Count - 1].dataIndex : 0; } }

        /// <summary>Stays within 0 .. the sum of the cell sizes reported at the last ReloadData.</summary>
        public float ScrollPosition {
            get { return scrollPosition; }
            set { scrollPosition = Mathf.Clamp(value, 0f, scrollSize); }
        }

        /// <summary>Recycles the current cells, then asks the delegate for the count, sizes and a cell per data item.</summary>
        public void ReloadData() {
            foreach (EnhancedScrollerCellView cell in active) Recycle(cell);
            active.Clear();
            scrollSize = 0f;
            if (Delegate == null) { scrollPosition = 0f; return; }
            int count = Delegate.GetNumberOfCells(this);
            for (int i = 0; i < count; i++) {
                scrollSize += Delegate.GetCellViewSize(this, i);
                EnhancedScrollerCellView cell = Delegate.GetCellView(this, i, i);
                if (cell == null) continue;
                cell.dataIndex = i;
                cell.cellIndex = i;
                active.Add(cell);
            }
            scrollPosition = Mathf.Clamp(scrollPosition, 0f, scrollSize);
        }

        /// <summary>A cell made from the template: a recycled one when available, else a new copy under this scroller.</summary>
        public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab) {
            EnhancedScrollerCellView cell = recycled.Find(c => c != null && templateOf.TryGetValue(c, out EnhancedScrollerCellView t) && t == cellPrefab);
            if (cell != null) {
                recycled.Remove(cell);
            } else {
                cell = Instantiate(cellPrefab.gameObject, transform, false).GetComponent<EnhancedScrollerCellView>();
                templateOf[cell] = cellPrefab;
            }
            cell.transform.SetAsLastSibling();
            cell.gameObject.SetActive(true);
            return cell;
        }

        public void RefreshActiveCellViews() {
            foreach (EnhancedScrollerCellView cell in active.ToArray()) if (cell != null) cell.RefreshCellView();
        }

        private void Recycle(EnhancedScrollerCellView cell) {
            if (cell == null) return;
            cellViewWillRecycle?.Invoke(cell);
            cell.gameObject.SetActive(false);
            if (templateOf.ContainsKey(cell)) recycled.Add(cell);
        }
    }
}
