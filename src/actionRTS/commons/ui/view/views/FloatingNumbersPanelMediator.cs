/*
 * Panel mediator that shows queued floating numbers one at a time. A coroutine started on register
 * asks the floating-number service for the next item at the view's display interval, shows it, and
 * dispatches a one-entry map that drives the resource display animation. It then has the view
 * clear old numbers. Removing the panel clears the loop flag and stops the coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using com.elroria.actionRTS.commons.constants;
using com.elroria.actionRTS.commons.services;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.main.controller.signals;
using com.elroria.actionRTS.ui.view.mediators;
using UnityEngine;

namespace com.elroria.actionRTS.commons.ui.view.views
{
    public class FloatingNumbersPanelMediator : PanelMediator<FloatingNumbersPanelView>
    {
        [Inject]
        public AnimateResourceDisplaySignal AnimateResourceDisplaySignal { get; set; }

        [Inject]
        public IFloatingNumberService FloatingNumberService { get; set; }

        /// <summary>
        /// Loop condition for the coroutine; OnPanelRemove clears it.
        /// </summary>
        private bool isShowFloatingNumbers = true;
        private IEnumerator showFloatingNumberCoroutine;


        public FloatingNumbersPanelMediator()
        {
        }

        protected override void OnPanelRegister()
        {
            showFloatingNumberCoroutine = ShowNextFloatingNumber();
            if (showFloatingNumberCoroutine != null)
            {
                StartCoroutine(showFloatingNumberCoroutine);
            }
        }

        protected override void OnPanelRemove()
        {
            isShowFloatingNumbers = false;
            StopCoroutine(showFloatingNumberCoroutine);
        }

        protected override void OnAssetsLoaded()
        {
        }

        private IEnumerator ShowNextFloatingNumber()
        {
            while (isShowFloatingNumbers)
            {
                // Returns null when nothing is queued, in which case this tick shows nothing.
                var floatingNumber = FloatingNumberService.GetNextFloatingNumberToBeDisplayed();
                if (floatingNumber != null)
                {
                    View.ShowFloatingNumber(floatingNumber);

                    var animatedResources = GetResourceAnimationDict(floatingNumber);
                    AnimateResourceDisplaySignal.Dispatch(animatedResources);
                }

                // Runs on every tick, including ticks where nothing was queued.
                View.CleanupFloatingNumbers();
                yield return new WaitForSeconds(View.FloatingNumberDisplayIntervalInSeconds);
            }
        }

        /// <summary>
        /// Returns null for a null number. Otherwise it returns a map with exactly one entry, keyed
        /// by a resource id chosen from the icon, whose value is true when the number's type is
        /// Positive.
        /// </summary>
        private Dictionary<int, bool> GetResourceAnimationDict(FloatingNumberVO floatingNumber)
        {
            Dictionary<int, bool> result = null;
            if (floatingNumber != null)
            {
                result = new Dictionary<int, bool>();
                int floatingNumberType = -1;
                switch (floatingNumber.Icon)
                {
                    case FloatingNumberIcon.Fuel:
                        floatingNumberType = 101000002;
                        break;
                    case FloatingNumberIcon.HardCurrency:
                        floatingNumberType = 101000001;
                        break;
                    case FloatingNumberIcon.Steel:
                        floatingNumberType = 101000003;
                        break;
                    case FloatingNumberIcon.Health:
                        floatingNumberType = 101003006;
                        break;
                }

                // Icons not covered by the switch keep the key -1.
                result.Add(floatingNumberType, floatingNumber.Type == FloatingNumberType.Positive);
            }
            return result;
        }
    }
}
