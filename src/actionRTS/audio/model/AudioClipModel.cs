using com.elroria.actionRTS.audio.enums;
using com.elroria.actionRTS.audio.util;
using UnityEngine;

namespace com.elroria.actionRTS.audio.model
{
    /// <summary>
    /// One playing (or requested) sound: which clip, how often or how long it loops, where it
    /// plays, and its fade state. The layer follows from the clip name (see AudioUtil).
    /// </summary>
    public class AudioClipModel
    {
        public AudioClipModel(AudioClipEnum clip)
        {
            Clip = clip;
            Layer = AudioUtil.GetAudioLayer(clip);
            Variations = 1;
            LoopCount = 1;
            LoopDurationInSeconds = -1f;
            SpatialBlend = 0f;
            FadeVolume = 1f;
            FadeTarget = 1f;
        }

        public AudioClipEnum Clip { get; private set; }

        public AudioLayerEnum Layer { get; private set; }

        /// <summary>
        /// How many variations of the clip exist as assets; one is picked at random when played.
        /// </summary>
        public int Variations { get; set; }

        /// <summary>
        /// How often the clip plays; int.MaxValue loops until it is stopped.
        /// </summary>
        public int LoopCount { get; set; }

        /// <summary>
        /// When positive, the clip loops for this long regardless of LoopCount.
        /// </summary>
        public float LoopDurationInSeconds { get; set; }

        /// <summary>
        /// 0 plays the clip as 2D, 1 fully positioned in the world.
        /// </summary>
        public float SpatialBlend { get; set; }

        public Vector3? Position { get; set; }

        /// <summary>
        /// Name of the asset that was requested for this play (the clip name, with "_N" when the
        /// clip has variations).
        /// </summary>
        public string AssetName { get; set; }

        /// <summary>
        /// The loaded sound; null while it is loading or when the asset is missing.
        /// </summary>
        public AudioClip AudioClip { get; set; }

        public float StartTime { get; set; }

        /// <summary>
        /// Fade multiplier between 0 and 1, moved towards FadeTarget by FadeSpeed per second.
        /// </summary>
        public float FadeVolume { get; set; }

        public float FadeTarget { get; set; }

        public float FadeSpeed { get; set; }

        /// <summary>
        /// Set when a fade out should end the clip once it reaches silence.
        /// </summary>
        public bool StopWhenFaded { get; set; }

        /// <summary>
        /// Seconds the clip plays in total; infinity for endless loops.
        /// </summary>
        public double Duration
        {
            get
            {
                if (LoopDurationInSeconds > 0f)
                {
                    return LoopDurationInSeconds;
                }
                if (LoopCount == int.MaxValue)
                {
                    return double.PositiveInfinity;
                }
                float length = AudioClip != null ? AudioClip.length : 0f;
                return (double)length * LoopCount;
            }
        }
    }
}
