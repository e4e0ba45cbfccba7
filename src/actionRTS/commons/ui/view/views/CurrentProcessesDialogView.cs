/*
 * Shows one pooled ProcessInfoView per running process and keeps their instant finish prices
 * current by calling a callback for each shown entry. The callback runs once right after the list
 * is filled and again whenever the countdown set to CostUpdateIntervalInSec runs out in Update.
 * The caller supplies that callback and the back action through SetCallbacks; until then
 * UpdateCosts only resets the countdown. A tap on an entry's instant finish button is passed
 * through OnInstantFinish to the InstantFinish event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.elroria.actionRTS.commons.collections;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.ui.view.views;
using UnityEngine;
using UnityEngine.UI;

namespace com.elroria.actionRTS.commons.ui.view.views
{
    /// <summary>
    /// Lists the running processes. Once a second each entry asks for its instant finish price;
    /// tapping instant finish raises InstantFinish.
    /// </summary>
    public class CurrentProcessesDialogView : DialogScreenView
    {
        public Button BackButton;
        public GameObjectPool ProcessPool = new GameObjectPool();
        public GameObject EmptyListInfo;
        /// <summary>
        /// Seconds between price refreshes; with the default 1, Update refreshes on the first frame
        /// after each full second has passed.
        /// </summary>
        public float CostUpdateIntervalInSec = 1f;

        private Action<ProcessInfoView> onUpdateInstantFinishCost;
        /// <summary>
        /// Counts down in Update; UpdateCosts resets it to the interval.
        /// </summary>
        private float timeToCostUpdate;

        public event Action<ProcessInfoView> InstantFinish;

        public void SetCallbacks(Action onBack, Action<ProcessInfoView> updateInstantFinishCost)
        {
            BackButton.onClick.AddListener(() => onBack());
            onUpdateInstantFinishCost = updateInstantFinishCost;
        }

        public void SetProperties(CurrentProcessesDialogPropertiesVO properties)
        {
            ProcessPool.ReturnAll();
            // A null process list is treated as empty, so the pool is still cleared and the empty
            // info shows.
            List<ProcessVO> processes = properties.Processes ?? new List<ProcessVO>();
            foreach (ProcessVO process in processes)
            {
                ProcessPool.Get<ProcessInfoView>().Init(process, OnInstantFinish);
            }
            if (EmptyListInfo != null)
            {
                EmptyListInfo.SetActive(processes.Count == 0);
            }
            // Prices are fetched at once so new entries don't wait up to a full interval for their
            // first price.
            UpdateCosts();
        }

        public override void Update()
        {
            base.Update();
            timeToCostUpdate -= Time.deltaTime;
            if (timeToCostUpdate <= 0f)
            {
                UpdateCosts();
            }
        }

        private void UpdateCosts()
        {
            timeToCostUpdate = CostUpdateIntervalInSec;
            if (onUpdateInstantFinishCost == null)
            {
                return;
            }
            // ToList copies the used entries first, so the loop works on a fixed list even if a
            // callback changes the pool.
            foreach (ProcessInfoView processView in ProcessPool.GetUsedItems<ProcessInfoView>().ToList())
            {
                onUpdateInstantFinishCost(processView);
            }
        }

        private void OnInstantFinish(ProcessInfoView processView)
        {
            // Copying the event to a local keeps the null check and the call on the same delegate
            // even if a handler unsubscribes in between.
            Action<ProcessInfoView> handler = InstantFinish;
            if (handler != null)
            {
                handler(processView);
            }
        }
    }
}
