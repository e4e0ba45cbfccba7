using UnityEngine;
using com.elroria.actionRTS.audio;
using com.elroria.actionRTS.attributes;
using com.elroria.actionRTS.audio.enums;
using com.elroria.actionRTS.audio.util;

namespace com.elroria.actionRTS.contexts.gameplay.view.views.map.impl
{
    /// <summary>
    ///   A destructible -> after it was destroyed, it changes from Hut to effect + (ruins / removeme)
    /// </summary>
    public class FavelaView : MonoBehaviour
    {
        /// <summary>
        ///   Sound after favela got destroyed
        /// </summary>
        [AudioClipEnum]
        [Header("Destructible Sounds")]
        public string SoundDestroyed;

        /// <summary>
        ///   Prefab for destroy effect
        /// </summary>
        public GameObject EffectPrefab;

        /// <summary>
        ///   Gameobject that shall be hidden after destruction
        /// </summary>
        public GameObject Hut;

        /// <summary>
        ///   Gameobject that shall be hidden after destruction
        /// </summary>
        public GameObject Shadow;

        /// <summary>
        ///   Gameobject that shall be displayed after destruction (leave null, to destroy the object without ruins)
        /// </summary>
        public GameObject Ruins;

        /// <summary>
        ///   Time delay after hit to Hut_HideTime
        /// </summary>
        public float Hut_HideDelay;

        /// <summary>
        ///   Hide / Show in seconds (use this for animation)
        /// </summary>
        public float Hut_HideTime = 1.5f;

        /// <summary>
        ///   Offset to move Hut down
        /// </summary>
        public float Hut_HideHeight = 10f;

        /// <summary>
        ///   Seconds to wait (after destruction) until ruins are shown
        /// </summary>
        public float Ruins_ShowDelay = 0.75f;

        private IEnemyWeaponView tower;

        public AudioClipEnum DestroyedSound
        {
            get { return AudioUtil.GetAudioClipEnum(SoundDestroyed); }
        }

        public void Awake()
        {
            if (Ruins != null)
            {
                Ruins.SetActive(false);
            }
        }

        /// <summary>
        /// Any IWeaponView, or any object tagged Projectile or Explosion, starts the destruction.
        /// The collider is disabled first so later hits do not restart it.
        /// </summary>
        public void OnTriggerEnter(Collider other)
        {
            var towerComp = other.GetComponent<IWeaponView>();
            // tower is stored even when the collider does not trigger destruction, and a later
            // ActivateRuins reads it.
            tower = towerComp as IEnemyWeaponView;
            // start animation when the hut is hit by any weapon, projectile or explosion
            if (towerComp != null || other.tag == "Projectile" || other.tag == "Explosion")
            {
                var collider = GetComponent<BoxCollider>();
                collider.enabled = false;
                Animate();
            }

        }

        private void Animate()
        {
            // Ruins appear after Ruins_ShowDelay while the hut is still sinking. The hut is
            // deactivated when the iTween move finishes.
            Invoke("ActivateRuins", Ruins_ShowDelay);
            iTween.MoveBy(Hut, iTween.Hash(
                "amount", new Vector3(0f, -Hut_HideHeight, 0f),
                "time", Hut_HideTime,
                "delay", Hut_HideDelay,
                "easetype", iTween.EaseType.easeInCubic,
                "space", Space.World,
                "oncompletetarget", gameObject,
                "oncomplete", "RemoveHutFromScene"
                ));
            AudioManager.Instance.Play(DestroyedSound);

            if (EffectPrefab != null)
                Instantiate(EffectPrefab, transform.position, EffectPrefab.transform.rotation);

        }

        public void ActivateRuins()
        {
            if (Shadow != null)
                Shadow.SetActive(false);

            // Ruins are not shown when the hit came from an IEnemyWeaponView.
            if (tower == null && Ruins != null)
                Ruins.SetActive(true);

        }

        public void RemoveHutFromScene()
        {
            Hut.SetActive(false);
        }
    }
}
