using com.elroria.actionRTS.audio.enums;
using UnityEngine;

namespace com.elroria.actionRTS.audio.model
{
    /// <summary>
    /// Volume and mute state of one audio layer (music or sound effects). Every clip on the layer
    /// plays at EffectiveVolume times its own fade volume.
    /// </summary>
    public class AudioLayerModel
    {
        public AudioLayerModel(AudioLayerEnum layer)
        {
            Layer = layer;
            Volume = 1f;
        }

        public AudioLayerEnum Layer { get; private set; }

        /// <summary>
        /// Between 0 and 1.
        /// </summary>
        public float Volume { get; private set; }

        public bool IsMuted { get; set; }

        /// <summary>
        /// 0 while muted, otherwise Volume.
        /// </summary>
        public float EffectiveVolume
        {
            get { return IsMuted ? 0f : Volume; }
        }

        public void SetVolume(float volume)
        {
            Volume = Mathf.Clamp01(volume);
        }
    }
}
