/*
 * Animates a water material by writing a wrapped offset vector each frame, derived from the
 * material's own wave speed, its wave scale and the elapsed time.
 */
using UnityEngine;

namespace com.elroria.actionRTS.components.terrain
{
    [RequireComponent(typeof(MeshRenderer))]
    public class WaterAnimationController : MonoBehaviour
    {
        private Material material;
        private MeshRenderer meshRenderer;

        protected void Awake()
        {
            meshRenderer = GetComponent<MeshRenderer>();
            // sharedMaterial is shared by every renderer that uses it, so the offset written below
            // affects all of them; it is fetched once, in Awake.
            material = meshRenderer.sharedMaterial;
        }

        protected void Update()
        {
            if (material == null)
            {
                return;
            }

            // normalize water flow direction vector (0..1)
            var waveSpeed = material.GetVector("WaveSpeed");
            var waveScale = material.GetFloat("_WaveScale");
            // Example: WaveSpeed.x of 2, _WaveScale of 0.5 and Time.time of 50 give t = 2.5 and
            // offset.x = 2.5, which Mathf.Repeat wraps to 0.5, keeping each component in [0, 1).
            var t = Time.time/20.0f;
            var offsetVector = waveSpeed*(t*waveScale);
            var normalizedOffsetVector = new Vector4(Mathf.Repeat(offsetVector.x, 1.0f),
                Mathf.Repeat(offsetVector.y, 1.0f),
                Mathf.Repeat(offsetVector.z, 1.0f),
                Mathf.Repeat(offsetVector.w, 1.0f));

            // set water flow direction vector
            material.SetVector("_WaveOffset", normalizedOffsetVector);
        }
    }
}
