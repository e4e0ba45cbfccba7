/*
 * Shows a weather effect at random. Every trigger interval the effect is rolled against the view's
 * visibility probability, and a second coroutine hides it after the visibility duration. A flag
 * stops the loop when the panel is removed.
 */
using System.Collections;
using com.elroria.actionRTS.assetbundle.services.impl;
using com.elroria.actionRTS.contexts.gameplay.view.views;
using com.elroria.actionRTS.ui.view.mediators;
using com.elroria.actionRTS.utils.services;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.view.mediators
{
    public class GameplayWeatherEffectsPanelMediator : PanelMediator<GameplayWeatherEffectsPanelView>
    {
        [Inject]
        public IRoutineRunner RoutineRunner { get; set; }

        /// <summary>
        /// The coroutine runs on RoutineRunner, not on this mediator, so clearing this flag is what
        /// ends the loop, at its next check after the current wait.
        /// </summary>
        private bool isWeatherEngineRunning = true;

        protected override void OnPanelRegister()
        {
            View.Init(AssetSettingService.Instance.GetCurrentSetting());

            RoutineRunner.StartCoroutine(WeatherEngine());
        }

        protected override void OnPanelRemove()
        {
            isWeatherEngineRunning = false;

            View.Deinit();
        }

        private IEnumerator WeatherEngine()
        {
            // The first roll waits one interval too, so the effect's prefab, which Init loads
            // asynchronously, is there when it is read.
            yield return new WaitForSeconds(View.WeatherEffectTriggerIntervalInSeconds);

            while (isWeatherEngineRunning)
            {
                float weatherVfxProbability = Random.Range(0.0f, 1.0f);

                // A roll in [0,1] is compared to the probability: at 0.3, a roll of 0.25 shows the
                // effect and 0.4 does not. A running effect is never restarted.
                if (weatherVfxProbability <= View.WeatherEffectVisibilityProbability &&
                    !View.IsWeatherEffectRunning)
                {
                    View.ShowWeatherEffect = true;
                    RoutineRunner.StartCoroutine(SwitchOffWeatherEffect());
                }

                yield return new WaitForSeconds(View.WeatherEffectTriggerIntervalInSeconds);
            }
        }

        private IEnumerator SwitchOffWeatherEffect()
        {
            yield return new WaitForSeconds(View.WeatherEffectVisibilityDurationInSeconds);

            View.ShowWeatherEffect = false;
        }

    }
}
