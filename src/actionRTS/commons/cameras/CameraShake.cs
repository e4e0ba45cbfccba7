using UnityEngine;

namespace com.elroria.actionRTS.commons.cameras
{
    /// <summary>
    /// Shakes the camera it sits on for a while, fading out. Each frame the previous offset is
    /// taken back before a new one is added, so camera movement made elsewhere is kept.
    /// </summary>
    public class CameraShake : MonoBehaviour
    {
        /// <summary>
        /// Largest offset in world units at the start of a shake.
        /// </summary>
        public float Amplitude = 1f;

        private float duration;
        private float remaining;
        private Vector3 offset = Vector3.zero;

        /// <summary>
        /// A new shake replaces one still running.
        /// </summary>
        public void ShakeCamera(float seconds)
        {
            duration = remaining = seconds;
        }

        protected void LateUpdate()
        {
            transform.localPosition -= offset;
            offset = Vector3.zero;
            if (remaining <= 0f)
                return;

            remaining -= Time.deltaTime;
            offset = Random.insideUnitSphere * (Amplitude * Mathf.Clamp01(remaining / duration));
            transform.localPosition += offset;
        }
    }
}
