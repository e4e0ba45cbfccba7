/*
 * Abstract base for destructible map views. It holds sound names as strings that are converted to
 * enum values on each read, plus disappear timings. The base DestroyAnimation marks the object
 * destroyed in MapManager and plays the destroyed sound. Overrides that do not call base skip
 * both.
 */
using com.elroria.actionRTS.attributes;
using com.elroria.actionRTS.audio;
using com.elroria.actionRTS.audio.enums;
using com.elroria.actionRTS.audio.util;

using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.view.views.map.commons
{
    public abstract class DestructibleView : BattleObjectViewBase, IDestructibleView
    {
        public abstract Transform AimPoint { get; }
        
        [Header("Destructible Sounds")]
        [AudioClipEnum]
        public string SoundDamaged;
        [AudioClipEnum]
        public string SoundDestroyed;

        public float disappearDelayAfterExplosion = 2.0f;
        public float disappearTime = 3.0f;

        public AudioClipEnum DamagedSound 
        {
            get { return AudioUtil.GetAudioClipEnum(SoundDamaged); } 
        }

        public AudioClipEnum DestroyedSound
        {
            get { return AudioUtil.GetAudioClipEnum(SoundDestroyed); }
        }

        public float DestroyDuration()
        {
            // Only the delay after the explosion is returned, and disappearTime is not added.
            return this.disappearDelayAfterExplosion;
        }

        public virtual void TakeDamage(float healthTaken)
        {
        }

        public virtual void DestroyAnimation()
        {
            MarkAsDestroyed();
            AudioManager.Instance.Play(DestroyedSound);
        }
    }
}
