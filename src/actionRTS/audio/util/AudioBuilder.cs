/*
 * Builds audio model objects with starting settings chosen by layer. CreateAudioClip gives a clip
 * model with its variation count and its loop and spatial settings, or null for None.
 * CreateAudioLayerModel gives a layer model with a starting volume for that layer. Both methods
 * are static and share no state.
 */
using com.elroria.actionRTS.audio.enums;
using com.elroria.actionRTS.audio.model;

namespace com.elroria.actionRTS.audio.util
{
    public class AudioBuilder
    {
        #region Public Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public AudioBuilder() { }

        #endregion Public Constructor

        #region Public Methods

        /// <summary>
        /// Audioclip mit minimalen Einstellungen initiieren
        /// </summary>
        /// <param name="clip">der Audioclip</param>
        public static AudioClipModel CreateAudioClip(AudioClipEnum clip)
        {
            // This stays null when clip is None, so callers must handle a null result.
            AudioClipModel audioClipModel = null;
            if (clip != AudioClipEnum.None)
            {
                audioClipModel = new AudioClipModel(clip);
                // The clip's integer value indexes the ClipCount table, so enum values and table
                // positions must stay aligned.
                audioClipModel.Variations = AudioClipCounts.ClipCount[(int)clip];

                // The model supplies the layer. Music gets int.MaxValue as its loop count, so it
                // repeats practically without end, while SFX plays once, and both get a spatial
                // blend of 0. A None layer keeps whatever the constructor set.
                switch (audioClipModel.Layer)
                {
                    case AudioLayerEnum.Music:
                        audioClipModel.LoopCount = int.MaxValue;
                        audioClipModel.SpatialBlend = 0f;
                        break;
                    case AudioLayerEnum.SFX:
                        audioClipModel.LoopCount = 1;
                        audioClipModel.SpatialBlend = 0f;
                        break;
                    case AudioLayerEnum.None:
                        // falsch konfigurierte Audio Clips
                        break;
                }
            }
            return audioClipModel;
        }

        /// <summary>
        /// AudioLayer mit minimalen Einstellungen initiieren
        /// </summary>
        /// <param name="layer">der Audio Layer</param>
        public static AudioLayerModel CreateAudioLayerModel(AudioLayerEnum layer)
        {
            AudioLayerModel audioLayerModel = new AudioLayerModel(layer);

            // Music starts at 0.25 and SFX at 0.7. Any other layer keeps the volume set by the
            // constructor.
            switch (audioLayerModel.Layer)
            {
                    case AudioLayerEnum.Music:
                        audioLayerModel.SetVolume(0.25f);
                        break;
                    case AudioLayerEnum.SFX:
                        audioLayerModel.SetVolume(0.7f);
                        break;
            }

            return audioLayerModel;
        }

        #endregion Public Methods
    }
}
