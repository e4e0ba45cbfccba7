/*
 * Collecting a star plays its sound once, leaves a wall effect where the star stood and destroys
 * the star.
 */
using com.elroria.actionRTS.attributes;
using com.elroria.actionRTS.audio;
using com.elroria.actionRTS.audio.enums;
using com.elroria.actionRTS.audio.util;
using com.elroria.actionRTS.contexts.gameplay.view.views.map.commons;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.view.views.map.impl
{
    public class CollectibleStarView : CollectibleView
    {
        public TemporaryEffect WallEffect;


        [AudioClipEnum]
        public string SoundCollect;

        /// <summary>
        /// Converts the serialized string into the enum on every read.
        /// </summary>
        public AudioClipEnum SoundCollectClip { get { return AudioUtil.GetAudioClipEnum(this.SoundCollect); } }

        public override void Collect()
        {
            base.Collect();

            AudioManager.Instance.PlaySingleInstance(this.SoundCollectClip);
            GameObject WallFireInstance = (GameObject)Instantiate(WallEffect.gameObject, transform.position, Quaternion.identity); //spawning
            WallFireInstance.transform.SetParent(this.transform.parent); // setting the parent so that it is destroyed when the board is
            // The star removes itself only after its effect has been spawned and reparented.
            Destroy(gameObject);
        }
    }
}
