/*
 * Fills a pooled list of cost entries from a list of cost values and hides the whole object when
 * that list is null or empty. Each Init call first returns every pooled entry, so entries from an
 * earlier call never stay visible.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.commons.collections;
using com.elroria.actionRTS.contexts.basemanagement.view.views.ui;
using com.elroria.actionRTS.contexts.main.popovers.view.views;
using com.elroria.actionRTS.contexts.main.vos;
using UnityEngine;

namespace com.elroria.actionRTS.commons.ui.view.views
{
    /// <summary>
    /// The costs of an action, one CostInfoView per resource; hidden when there are none.
    /// </summary>
    public class CostsView : MonoBehaviour
    {
        /// <summary>
        /// Pool the cost entries are drawn from; SerializeField lets it be set up in the inspector
        /// even though it is protected.
        /// </summary>
        [SerializeField]
        protected GameObjectPool CostInfoPool = new GameObjectPool();

        public PopoverTriggerView PopoverTrigger;

        public void Init(List<CostInfoPropertiesVO> costs)
        {
            // Returning every entry first keeps a shorter list from showing leftovers of a longer
            // one, e.g. two costs shown after three.
            CostInfoPool.ReturnAll();
            gameObject.SetActive(costs != null && costs.Count > 0);
            if (costs == null)
            {
                return;
            }
            foreach (CostInfoPropertiesVO cost in costs)
            {
                // A null from the pool leaves that cost undisplayed instead of throwing on Init.
                CostInfoView costView = CostInfoPool.Get<CostInfoView>();
                if (costView != null)
                {
                    costView.Init(cost);
                }
            }
        }
    }
}
