using System.Collections.Generic;
using com.elroria.actionRTS.audio.enums;
using com.elroria.actionRTS.audio.model;
using com.elroria.actionRTS.audio.util;
using com.elroria.assetbundle.assetprovider;
using com.elroria.ggLog;
using UnityEngine;

namespace com.elroria.actionRTS.audio
{
    /// <summary>
    /// Plays the game's music and sound effects. Clips are assets named after their AudioClipEnum
    /// (with "_N" for variation N when a clip has several), loaded once through the AssetProvider
    /// and kept. Each Play adds an AudioClipModel to the playing list; Update moves fades along and
    /// drops clips whose play time is over. Layers (music, effects) carry volume and mute.
    /// </summary>
    public class AudioManager : MonoBehaviour, IAudioManager
    {
        private readonly Dictionary<AudioLayerEnum, AudioLayerModel> layers = new Dictionary<AudioLayerEnum, AudioLayerModel>();
        private readonly List<AudioClipModel> playing = new List<AudioClipModel>();
        private readonly Dictionary<string, AudioClip> loadedClips = new Dictionary<string, AudioClip>();

        public static AudioManager Instance { get; private set; }

        /// <summary>
        /// The sounds playing now, oldest first.
        /// </summary>
        public IList<AudioClipModel> PlayingClips
        {
            get { return playing.AsReadOnly(); }
        }

        /// <summary>
        /// Makes this the instance everyone plays through and sets up the music and effect layers.
        /// </summary>
        public void Init()
        {
            Instance = this;
            layers.Clear();
            layers[AudioLayerEnum.Music] = AudioBuilder.CreateAudioLayerModel(AudioLayerEnum.Music);
            layers[AudioLayerEnum.SFX] = AudioBuilder.CreateAudioLayerModel(AudioLayerEnum.SFX);
        }

        public AudioLayerModel GetLayer(AudioLayerEnum layer)
        {
            AudioLayerModel model;
            return layers.TryGetValue(layer, out model) ? model : null;
        }

        /// <summary>
        /// Volume a playing clip is heard at: its layer's volume (0 when muted) times its fade.
        /// </summary>
        public float GetVolume(AudioClipModel clip)
        {
            AudioLayerModel layer = GetLayer(clip.Layer);
            return (layer != null ? layer.EffectiveVolume : 1f) * clip.FadeVolume;
        }

        public bool IsPlaying(AudioClipEnum clip)
        {
            return playing.Exists(p => p.Clip == clip);
        }

        public void Play(AudioClipEnum audioClip)
        {
            StartClip(audioClip, null, -1, -1f);
        }

        public void Play(AudioClipEnum audioClip, Vector3 position)
        {
            StartClip(audioClip, position, -1, -1f);
        }

        public void Play(AudioClipEnum audioClip, int loopCount)
        {
            StartClip(audioClip, null, loopCount, -1f);
        }

        public void Play(AudioClipEnum audioClip, float loopDurationInSeconds)
        {
            StartClip(audioClip, null, -1, loopDurationInSeconds);
        }

        public void PlaySingleInstance(AudioClipEnum audioClip, bool loop = true)
        {
            Stop(audioClip);
            StartClip(audioClip, null, loop ? int.MaxValue : 1, -1f);
        }

        public void Stop(AudioClipEnum audioClip)
        {
            playing.RemoveAll(p => p.Clip == audioClip);
        }

        public void StopAllPlayingSounds()
        {
            playing.Clear();
        }

        public void Crossfade(AudioClipEnum fadeInClip, AudioClipEnum fadeOutClip, float crossFadeDuration, float loopDurationInSecondsFadeIn = -1, int loopCountFadeIn = 1)
        {
            float speed = crossFadeDuration > 0f ? 1f / crossFadeDuration : float.MaxValue;

            foreach (AudioClipModel clip in playing)
            {
                if (clip.Clip == fadeOutClip && fadeOutClip != AudioClipEnum.None)
                {
                    clip.FadeTarget = 0f;
                    clip.FadeSpeed = speed;
                    clip.StopWhenFaded = true;
                }
            }

            AudioClipModel fadeIn = StartClip(fadeInClip, null, loopCountFadeIn, loopDurationInSecondsFadeIn);
            if (fadeIn != null)
            {
                fadeIn.FadeVolume = 0f;
                fadeIn.FadeTarget = 1f;
                fadeIn.FadeSpeed = speed;
            }
        }

        public void MuteMusic(bool mute)
        {
            SetMuted(AudioLayerEnum.Music, mute);
        }

        public void MuteSoundEffects(bool mute)
        {
            SetMuted(AudioLayerEnum.SFX, mute);
        }

        private void SetMuted(AudioLayerEnum layer, bool mute)
        {
            AudioLayerModel model = GetLayer(layer);
            if (model != null)
            {
                model.IsMuted = mute;
            }
        }

        /// <summary>
        /// Adds the clip to the playing list and loads its asset. A loop count or duration below 0
        /// keeps what AudioBuilder set for the clip's layer.
        /// </summary>
        private AudioClipModel StartClip(AudioClipEnum audioClip, Vector3? position, int loopCount, float loopDuration)
        {
            AudioClipModel clip = AudioBuilder.CreateAudioClip(audioClip);
            if (clip == null)
            {
                return null;
            }

            if (loopCount >= 0)
            {
                clip.LoopCount = loopCount;
            }
            if (loopDuration > 0f)
            {
                clip.LoopDurationInSeconds = loopDuration;
            }
            if (position.HasValue)
            {
                clip.Position = position;
                clip.SpatialBlend = 1f;
            }

            clip.AssetName = clip.Variations > 1 ? audioClip + "_" + Random.Range(1, clip.Variations + 1) : audioClip.ToString();
            clip.StartTime = Time.time;
            playing.Add(clip);
            LoadClip(clip);
            return clip;
        }

        private void LoadClip(AudioClipModel clip)
        {
            AudioClip loaded;
            if (loadedClips.TryGetValue(clip.AssetName, out loaded))
            {
                clip.AudioClip = loaded;
                return;
            }

            if (AssetProvider.Instance == null)
            {
                GGLog.LogWarning("[AudioManager] No asset provider to load '" + clip.AssetName + "'", LogMessageType.Audio);
                return;
            }

            AssetProvider.Instance.GetAsset<AudioClip>(clip.AssetName, asset =>
            {
                if (asset == null)
                {
                    // Without its sound the clip cannot play; it is dropped rather than kept.
                    playing.RemoveAll(p => p.AssetName == clip.AssetName && p.AudioClip == null);
                    return;
                }
                loadedClips[clip.AssetName] = asset;
                // The clip's time starts when its sound is there.
                foreach (AudioClipModel waiting in playing)
                {
                    if (waiting.AssetName == clip.AssetName && waiting.AudioClip == null)
                    {
                        waiting.AudioClip = asset;
                        waiting.StartTime = Time.time;
                    }
                }
            });
        }

        public void Update()
        {
            float delta = Time.deltaTime;
            float now = Time.time;

            for (int i = playing.Count - 1; i >= 0; i--)
            {
                AudioClipModel clip = playing[i];

                if (clip.FadeVolume != clip.FadeTarget)
                {
                    clip.FadeVolume = Mathf.MoveTowards(clip.FadeVolume, clip.FadeTarget, clip.FadeSpeed * delta);
                }

                bool faded = clip.StopWhenFaded && clip.FadeVolume <= 0f;
                // A clip still loading has no length yet, so only a set duration can end it.
                bool over = (clip.AudioClip != null || clip.LoopDurationInSeconds > 0f) && now - clip.StartTime >= clip.Duration;
                if (faded || over)
                {
                    playing.RemoveAt(i);
                }
            }
        }

        public void OnDestroy()
        {
            if (Instance == this)
            {
                Instance = null;
            }
        }
    }
}
