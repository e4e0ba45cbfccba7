/*
 * Knocks a tree over when a projectile, explosion or defense item, or any object carrying an
 * IWeaponView, enters its trigger. The collider is switched off at once and the tree is tilted
 * away from the hitter. After a delay, iTween sinks it below ground and its completion callback
 * destroys the object.
 */
using UnityEngine;
using com.elroria.actionRTS.audio;
using com.elroria.actionRTS.attributes;
using com.elroria.actionRTS.audio.enums;
using com.elroria.actionRTS.audio.util;

namespace com.elroria.actionRTS.contexts.gameplay.view.views.map.impl
{
    public class TreeView : MonoBehaviour
    {

        public const float DestroyAnimation_HideDelay = 1.5f;
        public const float DestroyAnimation_HideTime = 1.5f;
        public const float DestroyAnimation_FallingTime = 0.8f;
        
        public const float DestroyAnimation_HideHeight = 10f;				

        public GameObject shadow;
        public GameObject EffectPrefab;

        [Header("Destructible Sounds")]
        [AudioClipEnum]
        public string SoundDestroyed;

        public AudioClipEnum DestroyedSound
        {
            get { return AudioUtil.GetAudioClipEnum(SoundDestroyed); }
        }


        public void OnTriggerEnter(Collider other)
        {
            if (IsDestroyedBy(other.gameObject)) {
                // Disabling the collider first stops later overlaps from restarting the animation.
                var collider = GetComponent<BoxCollider>();
                collider.enabled = false;
                Animate(other.gameObject);
            }
        }
        /// <summary>
        /// Called by name as the iTween oncomplete callback in Animate, so it must keep this name.
        /// </summary>
        public void RemoveTreeFromScene()
        {
            Destroy(gameObject);
        }

        /// <summary>
        /// Atan2 gets x before y, so the angle in radians is measured from the +y axis; for v1
        /// (1,0) and v2 (0,0) it gives π/2.
        /// </summary>
        public float RotationFromVectors(Vector2 v1, Vector2 v2)
        {
            return Mathf.Atan2(v1.x - v2.x, v1.y - v2.y);
        }

        void Animate(GameObject unit)
        {
            if (shadow != null) {
                shadow.SetActive(false);
            }

                // The z axis is negated to build 2D coordinates on the ground plane.
                var y1 = new Vector2(unit.transform.position.x, -unit.transform.position.z);
				var y2 = new Vector2(gameObject.transform.position.x, -gameObject.transform.position.z);

				float angle = RotationFromVectors(y1, y2);
                // iTween RotateBy takes fractions of a full turn, so this tilts by a quarter turn;
                // for an angle of π/2 the amount is (0, 0, 0.25).
                Vector3 rotation = new Vector3(Mathf.Cos(angle) / 4, 0, Mathf.Sin(angle) / 4);

                iTween.RotateBy(
                    gameObject,
                    iTween.Hash("amount", rotation,
                               "time", DestroyAnimation_FallingTime,
                               "space", Space.World,
                               "easetype", iTween.EaseType.linear));

				// Sinking starts 2.3 seconds in (1.5 + 0.8), lasts 1.5 seconds and then calls
				// RemoveTreeFromScene.
				iTween.MoveBy(
					gameObject,
					iTween.Hash("amount", new Vector3(0, -DestroyAnimation_HideHeight, 0),
							   "time", DestroyAnimation_HideTime,
							   "delay", DestroyAnimation_HideTime + DestroyAnimation_FallingTime,
							   "easetype", iTween.EaseType.easeInCubic,
							   "space", Space.World,
							   "oncompletetarget", gameObject,
							   "oncomplete", "RemoveTreeFromScene"));

            // Only these three tags play the sound, so a DefenseItem hit stays silent.
            if (unit.tag == "Unit" || unit.tag == "Explosion" || unit.tag == "Projectile")
            {
                AudioManager.Instance.Play(DestroyedSound);
            }
            if (EffectPrefab != null)
            {
                Instantiate(EffectPrefab, transform.position, EffectPrefab.transform.rotation);
            }


        }

        bool IsDestroyedBy(GameObject otherGameObject)
        {
            if (otherGameObject.tag == "Projectile" || otherGameObject.tag == "Explosion" || otherGameObject.tag == "DefenseItem")
            {
                return true;
            }

            IWeaponView hitWeapon = otherGameObject.GetComponent<IWeaponView>();
            if (hitWeapon != null)
            {
                return true;
            }

            return false;
        }

    }
}
