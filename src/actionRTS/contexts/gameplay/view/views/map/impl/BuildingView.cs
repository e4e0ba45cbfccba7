/*
 * Shows a building that snaps to terrain height on Start. When destroyed, it spawns an explosion,
 * hides its model and removes itself once disappearDelayAfterExplosion has passed.
 */
using System.Collections;
using System.Collections.Generic;
using com.elroria.actionRTS.audio;
using com.elroria.actionRTS.contexts.gameplay.view.utils;
using UnityEngine;


namespace com.elroria.actionRTS.contexts.gameplay.view.views.map.impl
{
    public class BuildingView : WeaponView
    {
        public override Transform AimPoint { get { return transform; } }
        
        public GameObject explosionEffectPrefab;

        public GameObject modelObject;

        protected override void Awake()
        {
            base.Awake();
            tag = "Building";
        }

        protected override void Start()
        {
            base.Start();
            // adjust position - fix floating building bug
            transform.position = MapViewUtils.GetWordlPositionOnTerrain(transform.position);
        }

        public override void DestroyAnimation()
        {
            base.DestroyAnimation();
            StartCoroutine(PerformDestroy());
        }

        /// <summary>
        /// Virtual, so subclasses can replace the sequence; there is a single wait before Destroy.
        /// </summary>
        protected virtual IEnumerator PerformDestroy()
        {
            // spawn explosion effect
            if (explosionEffectPrefab)
            {
                // The prefab's own position serves as an offset from the building, so an effect
                // authored at height 5 appears 5 units above it.
                Instantiate(explosionEffectPrefab, transform.position + explosionEffectPrefab.transform.position, Quaternion.identity);
            }
            // hide main model
            modelObject.SetActive(false);

            // wait until the explosion effect vanishes
            yield return new WaitForSeconds(disappearDelayAfterExplosion);
            
            // destroy game object
            Destroy(gameObject);
        }
    }
}
