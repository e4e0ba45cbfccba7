/*
 * Fades the spawn zone tiles of the MapView on the same GameObject. Each frame while animating,
 * Update evaluates AnimationCurve at the time since level load and writes the result to "_Alpha"
 * on the first spawn tile's shared material. All spawn tiles share that one material, so the whole
 * zone changes together. StopAnimation, reached through MapView.StopSpawnZoneAnimation, freezes
 * the alpha at DisabledAlpha once, and later calls do nothing. Update skips frames until Start has
 * found the MapView.
 */
using com.elroria.actionRTS.contexts.gameplay.view.views.map.impl;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.view.views.map.impl
{
    public class SpawnZonesAnimator: MonoBehaviour
    {
        [SerializeField]
        protected AnimationCurve AnimationCurve;

        private MapView mapView;

        [SerializeField]
        protected float DisabledAlpha = 0.5f;

        private bool animating = true;

        public void Start()
        {
            this.mapView = this.gameObject.GetComponent<MapView>();
        }

        public void StopAnimation()
        {
            if (this.animating)
            {
                this.animating = false;

                var spawnTiles = this.mapView.SpawnTiles;
                if (spawnTiles != null && spawnTiles.Count > 0)
                {
                    var meshRenderer = spawnTiles[0].GetComponent<MeshRenderer>();
                    if (meshRenderer != null)
                    {
                        // Written to the shared material, so every spawn tile takes this alpha.
                        meshRenderer.sharedMaterial.SetFloat("_Alpha", this.DisabledAlpha);
                    }
                }
            }
        }
        
        public void Update()
        {
            if (this.mapView != null && this.animating)
            {
                var spawnTiles = this.mapView.SpawnTiles;
                if (spawnTiles != null && spawnTiles.Count > 0)
                {
                    var meshRenderer = spawnTiles[0].GetComponent<MeshRenderer>();
                    if (meshRenderer != null)
                    {
                        float curveValue = this.AnimationCurve.Evaluate(Time.timeSinceLevelLoad);
                        meshRenderer.sharedMaterial.SetFloat("_Alpha", curveValue);
                    }
                }
            }
        }
    }
}
