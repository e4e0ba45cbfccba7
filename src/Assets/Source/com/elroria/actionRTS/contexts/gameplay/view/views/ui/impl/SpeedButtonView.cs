/*
 * Cycles a playback speed from 1 up to the number of speed images and back to 1 on each click.
 * Only the image for the current speed is shown, and the new speed goes to the map manager
 * singleton when one exists.
 */
using com.elroria.actionRTS.commons;
using com.elroria.actionRTS.contexts.gameplay.view.managers;
using com.elroria.actionRTS.contexts.gameplay.view.views;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Assets.Source.com.elroria.actionRTS.contexts.gameplay.view.views.ui.impl
{
    public class SpeedButtonView : MonoBehaviour
    {
        protected void Awake()
        {
            CurrentSpeed = 1;
            SpeedButton.onClick.AddListener(OnAddSpeed);
        }

        public void OnAddSpeed()
        {
            int oldSpeed = CurrentSpeed;
            // Wraps to 1 after the maximum. With three images, clicks from 1 give 2, 3, 1, 2.
            // Speed N maps to image index N - 1.
            CurrentSpeed = CurrentSpeed == maxSpeed ? 1 : CurrentSpeed + 1;

            SpeedButtonImg[oldSpeed - 1].gameObject.SetActive(false);
            SpeedButtonImg[CurrentSpeed - 1].gameObject.SetActive(true);

            // The manager may be absent, for example before the map exists, so the speed is then
            // only shown and not applied.
            MapManager mapManager = MonoSingleton<MapManager>.Instance;
            if (mapManager != null)
            {
                mapManager.SetAnimationSpeed(CurrentSpeed);
            }
        }

        public int CurrentSpeed { get; private set; }

        [SerializeField]
        protected Image[] SpeedButtonImg;

        [SerializeField]
        protected Button SpeedButton;

        /// <summary>
        /// The speed count equals the number of images assigned in the inspector, so adding an
        /// image adds a speed step.
        /// </summary>
        private int maxSpeed
        {
            get
            {
                return SpeedButtonImg.Length;
            }
        }
    }
}
