using com.elroria.actionRTS.audio.enums;
using UnityEngine;

namespace com.elroria.actionRTS.audio
{
    /// <summary>
    /// Interface for the audio manager.
    /// </summary>
    public interface IAudioManager
    {
        ///<summary>
        ///Initialize the audio manager.
        ///</summary>
        void Init();
        
        ///<summary>
        ///Play an audioclip once globally (without position).
        ///<param name="audioClip">Clip to be played.</param>
        ///</summary>
        void Play(AudioClipEnum audioClip);
        
        ///<summary>
        ///Play an audioclip at a given position.
        ///<param name="audioClip">Clip to be played.</param>
        ///<param name="position">Location where the clip should be played.</param>
        ///</summary>
        void Play(AudioClipEnum audioClip, Vector3 position);
        
        ///<summary>
        ///Play an audioclip a given amount of times.
        ///<param name="audioClip">Clip to be played.</param>
        ///<param name="loopCount">Amount of repetitions.</param>
        ///</summary>
        void Play(AudioClipEnum audioClip, int loopCount);
        
        ///<summary>
        ///Play an audioclip for a given duration (which may differ from the clip length).
        ///<param name="audioClip">Clip to be played.</param>
        ///<param name="loopDurationInSeconds">Duration of playing in seconds.</param>
        ///</summary>
        void Play(AudioClipEnum audioClip, float loopDurationInSeconds);
        
        ///<summary>
        ///Play an audioclip only once globally (without position).
        ///Stops this audio clip, if it is already playing
        ///<param name="audioClip">Clip to be played.</param>
        ///</summary>
        void PlaySingleInstance(AudioClipEnum audioClip, bool loop = true);

        ///<summary>
        ///Stop playback of a clip.
        ///<param name="audioClip">Clip that will be stop being played.</param>
        ///</summary>
        void Stop(AudioClipEnum audioClip);
        
        ///<summary>
        ///Fade out soundclip 1, fade in soundclip 2
        ///<Param name="fadeInClip">Clip which will fade in.</Param>
        ///<Param name="fadeOutClip">Clip which will fade out.</Param>
        ///<Param name="crossFadeDuration">Duration of the crossfade in seconds.</Param>
        ///<Param name="loopDurationInSecondsFadeIn">The full fade in duration, this includes loopings!</Param>
        ///<Param name="loopCountFadeIn">The looping for the audioclip you fade in.</Param>
        ///</summary>
        void Crossfade(AudioClipEnum fadeInClip, AudioClipEnum fadeOutClip, float crossFadeDuration, float loopDurationInSecondsFadeIn = -1, int loopCountFadeIn = 1);

        ///<summary>
        ///Mute or unmute music.
        ///<param name="mute">True to mute music, false to unmute music.</param>
        ///</summary>
        void MuteMusic(bool mute);
        
        ///<summary>
        ///Mute or unmute sound effects.
        ///<param name="mute">True to mute sound effects, false to unmute sound effects.</param>
        ///</summary>
        void MuteSoundEffects(bool mute);
    }
}   // namespace com.elroria.actionRTS.audio
