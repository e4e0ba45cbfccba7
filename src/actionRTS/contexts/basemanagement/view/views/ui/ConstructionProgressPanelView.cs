/*
 * Keeps one progress bar per construction item, keyed by the item's server entity key and parented
 * under Content. UpdateProgress reuses or creates a bar from the hidden template and initialises
 * it with a completion callback that removes the entry and destroys the bar. RemoveProgress and
 * Clean do the same removal on request. HideAll and ShowAll toggle every bar and remember the
 * hidden state, so bars created while hidden start hidden.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.ui.view.views;
using UnityEngine;
using com.elroria.actionRTS.commons.model;

namespace com.elroria.actionRTS.contexts.basemanagement.view.views.ui
{
    [SuppressMessage("StyleCop.CSharp.OrderingRules", "SA1204:StaticElementsMustAppearBeforeInstanceElements", Justification = "Reviewed.")]
    public class ConstructionProgressPanelView : PanelScreenView
    {
        [SerializeField]
        protected RectTransform Content;

        /// <summary>
        /// Deactivated in Awake so the template itself never shows; each copy is activated after
        /// instantiation.
        /// </summary>
        [SerializeField]
        protected ConstructionProgressBarView ConstructionProgressBarTemplate;

        /// <summary>
        /// Entries can point at Unity objects destroyed elsewhere, which is why every loop and
        /// lookup checks for null.
        /// </summary>
        private readonly Dictionary<ServerEntityKey, ConstructionProgressBarView> constructionProgressBarViews =
          new Dictionary<ServerEntityKey, ConstructionProgressBarView>();

        /// <summary>
        /// Set by HideAll and cleared by ShowAll, but read only when a new bar is created.
        /// </summary>
        private bool isAllHidden;

        protected override void Awake()
        {
            base.Awake();

            ConstructionProgressBarTemplate.gameObject.SetActive(false);
        }

        /// <summary>
        /// Removes every bar, but leaves isAllHidden as it was.
        /// </summary>
        public void Clean()
        {
            foreach (var uiProgressBarView in constructionProgressBarViews.Values)
            {
                if (uiProgressBarView != null)
                {
                    Destroy(uiProgressBarView.gameObject);
                }
            }

            constructionProgressBarViews.Clear();
        }

        public void UpdateProgress(IContextMenuItemModel constructionItem)
        {
            ConstructionProgressBarView constructionProgressBarView;

            // An existing bar is reused, so repeated updates for the same item re-initialise one
            // bar rather than stacking new ones.
            if (!constructionProgressBarViews.TryGetValue(constructionItem.ModelUniqueId, out constructionProgressBarView))
            {
                constructionProgressBarView = AddConstructionProgressBarView();
            }

            if (constructionProgressBarView != null)
            {
                // The indexer overwrites an existing entry instead of throwing as Add would on a
                // duplicate key.
                constructionProgressBarViews[constructionItem.ModelUniqueId] = constructionProgressBarView;

                constructionProgressBarView.Init(
                  constructionItem,
                  delegate(ConstructionProgressBarView view) {
                      constructionProgressBarViews.Remove(view.ModelUniqueId);
                      Destroy(view.gameObject);
                  });
            }
        }

        /// <summary>
        /// An item with no bar is ignored.
        /// </summary>
        public void RemoveProgress(IContextMenuItemModel constructionItem)
        {
            ConstructionProgressBarView constructionProgressBarView;

            if (constructionProgressBarViews.TryGetValue(constructionItem.ModelUniqueId, out constructionProgressBarView))
            {
                constructionProgressBarViews.Remove(constructionItem.ModelUniqueId);

                if (constructionProgressBarView != null)
                {
                    Destroy(constructionProgressBarView.gameObject);
                }
            }
        }

        public void HideAll()
        {
            isAllHidden = true;

            foreach (var uiProgressBarView in constructionProgressBarViews.Values)
            {
                if (uiProgressBarView != null)
                {
                    uiProgressBarView.Hide();
                }
            }
        }

        public void ShowAll()
        {
            isAllHidden = false;

            foreach (var uiProgressBarView in constructionProgressBarViews.Values)
            {
                if (uiProgressBarView != null)
                {
                    uiProgressBarView.Show();
                }
            }
        }

        private ConstructionProgressBarView AddConstructionProgressBarView()
        {
            var progressBar = Instantiate(ConstructionProgressBarTemplate);

            if (progressBar != null)
            {
                progressBar.transform.SetParent(Content, false);
                progressBar.gameObject.SetActive(true);

                // Only new bars need this; reused bars keep whatever visibility HideAll or ShowAll
                // gave them.
                if (isAllHidden)
                {
                    progressBar.Hide();
                }
            }

            return progressBar;
        }
    }
}
