/*
 * Loads the weather effect prefab for a setting, attaches it to the active camera, and then
 * exposes its show and running state. Init builds the prefab name from the setting and passes
 * OnWeatherVfxLoaded as the load callback. That callback caches the effect component and its
 * config, deactivates the object, parents it to the camera and calls the effect's Init.
 * ShowWeatherEffect and IsWeatherEffectRunning read the cached component, so they need the
 * callback to have run with a non-null object first.
 */
using JetBrains.Annotations;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.commons;
using com.elroria.actionRTS.contexts.gameplay.view.managers;
using com.elroria.actionRTS.contexts.gameplay.view.views.ui;
using com.elroria.actionRTS.ui.view.views;
using com.elroria.actionRTS.utils.helpers;

using Source.com.elroria.actionRTS.contexts.gameplay.view.views;

using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.view.views
{
    public class GameplayWeatherEffectsPanelView : PanelScreenView
    {
        private GameplayWeatherEffectBasic _currentWeatherVfx;
        private GameplayWeatherEffectConfig _currentWeatherVfxConfig;

        private SettingType _currentSetting;
        
        public float WeatherEffectVisibilityProbability = 0.5f;
        public float WeatherEffectTriggerIntervalInSeconds = 30;
        public float WeatherEffectVisibilityDurationInSeconds = 15;
        
        public GameplayWeatherEffectsPanelView()
        {
        }

        /// <summary>
        /// Instantiates the weather effect prefab for the current setting.
        /// </summary>
        public void Init(SettingType setting)
        {
            _currentSetting = setting;
            // The setting enum is formatted into the name, so a setting value Desert asks for the
            // prefab "Weather_Desert". The result arrives through OnWeatherVfxLoaded rather than
            // as a return value.
            PrefabHelper.Instantiate(string.Format("Weather_{0}", _currentSetting), OnWeatherVfxLoaded);
        }


        /// <summary>
        /// Destroys the weather effect.
        /// </summary>
        public void Deinit()
        {
            if (_currentWeatherVfx != null)
                Destroy(_currentWeatherVfx.gameObject);
        }

        public bool ShowWeatherEffect
        {
            get { return _currentWeatherVfx.ShowWeatherEffect; }
            set
            {
                // If the config disables the effect, the assignment is silently ignored and the
                // getter keeps returning the old state.
                if(_currentWeatherVfxConfig.IsWeatherEffectEnabled)
                    _currentWeatherVfx.ShowWeatherEffect = value;
            }
        }

        public bool IsWeatherEffectRunning
        {
            get { return _currentWeatherVfx.IsWeatherEffectRunning; }
        }

        #region Asset Loading

        private void OnWeatherVfxLoaded(string assetName, [CanBeNull] GameObject weatherVfx)
        {
            if (weatherVfx != null)
            {
                _currentWeatherVfx = weatherVfx.GetComponent<GameplayWeatherEffectBasic>();
                _currentWeatherVfxConfig = _currentWeatherVfx.GetComponent<GameplayWeatherEffectConfig>();

                _currentWeatherVfx.gameObject.SetActive(false);
                // Setting parent keeps the world position, so the next line is what places the
                // effect relative to the camera it now follows.
                _currentWeatherVfx.gameObject.transform.parent = MonoSingleton<CameraManager>.Instance.ActiveCamera.transform;
                _currentWeatherVfx.gameObject.transform.localPosition = _currentWeatherVfxConfig.CameraLocalPosition;

                _currentWeatherVfx.Init();
            }
        }

        #endregion
    }
}
