/*
 * Flattens a cluster of decoration objects when a unit drives into it. Any collider with an
 * IUnitView component disables the trigger and tilts every child decoration away from the unit. It
 * then hides all child shadows, spawns the effect and runs the inherited destroy animation.
 */
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.view.views.map.impl
{
    public class VegetationView : contexts.gameplay.view.views.map.commons.DestructibleView, IDecorationView
    {			
        
        public System.Collections.Generic.List<GameObject> ChildDecorations;
		public System.Collections.Generic.List<GameObject> ChildShadows;
		public GameObject EffectPrefab;
        public float DestroyAnimation_TotalTime = 0.8f;
        public float DestroyAnimation_HideDelay = 0.3f;
        public float DestroyAnimation_HideHeight = 10f;				
        protected override void Awake()
        {
            base.Awake();
            this.tag = "Decoration";
        }

	protected override void Start ()
	{
	    base.Start ();
	    // Snaps the object onto the terrain surface once Start runs.
	    transform.position	= com.elroria.actionRTS.contexts.gameplay.view.utils.MapViewUtils.GetWordlPositionOnTerrain(transform.position);
	}


        public void OnTriggerEnter(Collider other)
        {
			var hitUnit = other.GetComponent<IUnitView>();
			if (hitUnit == null)
				return;
            var collider = GetComponent<BoxCollider>();
            // Disabling the collider keeps a second unit from restarting the destruction.
            collider.enabled = false;
            Destroy(hitUnit);
        }

		public void Destroy(IUnitView unit)
		{
			// A null unit leaves the vegetation untouched.
			if (unit == null)
					return;
			AnimateTrees(unit);
			AnimateShadows();
			ShowEffect();
			base.DestroyAnimation ();
		}


        void AnimateShadows()
        {
            for (int i = 0; i < ChildShadows.Count; i++)
            {
                GameObject child = ChildShadows[i];
                child.SetActive(false);
            }
        }

        void AnimateTrees(IUnitView unit)
        {
            // The unit must be a MonoBehaviour, since its transform gives the point the
            // decorations fall away from.
            var collider = (MonoBehaviour)unit;
            var unitCoordinates = new Vector2(collider.transform.position.x, -collider.transform.position.z);

            for (int i = 0; i < ChildDecorations.Count; i++)
            {
                GameObject child = ChildDecorations[i];

                var currentCoordinates = new Vector2(child.transform.position.x, -child.transform.position.z);
                var angle = RotationFromVectors(unitCoordinates, currentCoordinates);

				// This is the same quarter-turn tilt as in TreeView, because the amount is a
				// fraction of a full turn.
				Vector3 rotation = new Vector3(Mathf.Cos(angle) / 4, 0, Mathf.Sin(angle) / 4);


				iTween.RotateBy(
					child,
					iTween.Hash("amount", rotation,
							   "time", DestroyAnimation_TotalTime,
							   "space", Space.World,
							   "easetype", iTween.EaseType.linear));

				// The whole group sinks, not the child; it starts after 0.3 seconds and takes 0.5
				// seconds (0.8 − 0.3).
				iTween.MoveBy(
					gameObject,
					iTween.Hash("amount", new Vector3(0, -DestroyAnimation_HideHeight, 0),
							   "time", DestroyAnimation_TotalTime - DestroyAnimation_HideDelay,
							   "delay", DestroyAnimation_HideDelay,
							   "easetype", iTween.EaseType.easeInCubic));
            }
        }

		void ShowEffect()
		{
			if (EffectPrefab != null) {
				Instantiate (EffectPrefab, transform.position, EffectPrefab.transform.rotation);
			}
		}

        public float RotationFromVectors(Vector2 v1, Vector2 v2)
        {
            // The angle is in radians, measured from the +y axis because x is passed first.
            return Mathf.Atan2(v1.x - v2.x, v1.y - v2.y);
        }

        #region implemented abstract members of DestructibleView
        public override Transform AimPoint 
        {
            get {
                return transform;
            }
        }
        #endregion
    }
}
