using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.view.views.ui
{
    public class GameplayWeatherEffectConfig : MonoBehaviour
    {
        /// <summary>
        /// Local Position of the Camera at which the Weather Effect shall be attached.
        /// </summary>
        public Vector3 CameraLocalPosition = Vector3.zero;

        public bool IsWeatherEffectEnabled = true;

    }
}
