/*
 * Converts between audio clip enum values, layer enum values and strings by way of the enum member
 * names, using Enum.Parse.
 */
using com.elroria.actionRTS.audio.enums;
using System;

namespace com.elroria.actionRTS.audio.util
{
    public static class AudioUtil
    {
        #region Public Static Methods

        public static AudioLayerEnum GetAudioLayer(AudioClipEnum audioClip)
        {
            if (audioClip != AudioClipEnum.None)
            {
                //wir gehen davon aus, dass der Layer immer vor dem nächsten Unterstrich angegeben wird
                string[] layerString = audioClip.ToString().Split(new char[] { '_' });
                // Uses the text before the first underscore, so a clip named like 'SFX_...' gives
                // 'SFX'. Enum.Parse throws if that prefix names no layer.
                return (AudioLayerEnum)Enum.Parse(typeof(AudioLayerEnum), layerString[0]);
            }
            return AudioLayerEnum.None;
        }

        public static AudioClipEnum GetAudioClipEnum(string enumAsString)
        {
            AudioClipEnum audioClip = AudioClipEnum.None;

            try
            {
                // Enum.Parse is case-sensitive here and also accepts numeric strings. Any
                // exception from null or unknown text is caught, which leaves None.
                audioClip = (AudioClipEnum)Enum.Parse(typeof(AudioClipEnum), enumAsString);
            }
            catch (Exception)
            {
            }
            return audioClip;
        }
        #endregion Public Static Methods
    }
}
