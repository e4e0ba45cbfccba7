/*
 * Shows a barrier that can be destroyed. On destruction it spawns an explosion, hides its model
 * and collider, and shows a ruin decal whose material is loaded for the current asset setting. It
 * then removes itself after two delays while leaving the decal in the scene. Its yaw is exposed as
 * RotationAngle with a 90 degree offset.
 */
using System.Collections;
using com.elroria.actionRTS.contexts.gameplay.view.views.map.commons;
using com.elroria.actionRTS.contexts.gameplay.view.utils;
using UnityEngine;

using com.elroria.actionRTS.assetbundle.services.impl;
using com.elroria.assetbundle.assetprovider;


namespace com.elroria.actionRTS.contexts.gameplay.view.views.map.impl
{
    public class BarrierView : DestructibleView, IRotatableView
    {
        [SerializeField]
        protected GameObject ModelObject;
        [SerializeField]
        protected Transform UnitAimingPoint;
        [SerializeField]
        protected GameObject ExplosionEffectPrefab;
        [SerializeField]
        protected GameObject UnitHitEffectPrefab;
        [SerializeField]
        protected GameObject DecalObject;


        public override Transform AimPoint { get { return UnitAimingPoint; } }


        /* rotation angle */

        public float RotationAngle
        {
            // Reads the local yaw plus 90, and the setter subtracts 90; since Unity reports yaw
            // between 0 and 360, setting 0 stores 270 and reads back as 360.
            get { return gameObject.transform.localRotation.eulerAngles.y + 90; }
            set
            {
                gameObject.transform.localRotation = Quaternion.Euler(0, value - 90, 0);

            }
        }
        protected override void Awake()
        {
            base.Awake();
            tag = "Tower";
        }

        public override void DestroyAnimation()
        {
            base.DestroyAnimation();
            StartCoroutine(PerformDestroy());
        }

        private IEnumerator PerformDestroy()
        {

            // spawn explosion effect
            if (ExplosionEffectPrefab)
            {
                Instantiate(ExplosionEffectPrefab, ModelObject.transform.position, Quaternion.identity);

            }
            // hide collider and main model
            gameObject.GetComponent<BoxCollider>().enabled = false;
            ModelObject.SetActive(false);

            //enable decal

            if (DecalObject != null)
            {
                string settingName = AssetSettingService.Instance.GetCurrentSetting().ToString();

                // The material arrives through a callback; the decal is shown even when none is
                // found, keeping whatever material it already had.
                AssetProvider.Instance.GetAsset<Material>(settingName + "_Ruin_Decal", delegate (Material material)
                {
                    if (material != null)
                    {
                        DecalObject.GetComponent<Renderer>().sharedMaterial = material;
                    }

                    DecalObject.SetActive(true);
                });
            }
            
            // wait until the explosion effect vanishes
            yield return new WaitForSeconds(disappearDelayAfterExplosion);

            // The two waits run back to back, so the object lives for disappearDelayAfterExplosion
            // plus disappearTime after the explosion.
            yield return new WaitForSeconds(disappearTime);


            if (DecalObject != null)
            {
                // Moving the decal under this object's parent keeps it in the scene when Destroy
                // removes the barrier.
                DecalObject.transform.parent = gameObject.transform.parent;
            }
            // destroy game object
            Destroy(gameObject);
        }
    }
}
