/*
 * Holds the move target marker's look and the IsShown flag that MapView reads. Show picks the
 * normal or simple variant and enables the collider; Hide turns off both variants and the
 * collider. When NormalMarker is unassigned, only IsShown changes, and SimpleMarker and Collider
 * are then never touched. Awake starts the marker hidden.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.view.views.map.impl
{
    public class MovementTargetMarkerView : View
    {
        public Collider Collider;
        public GameObject NormalMarker;
        public GameObject SimpleMarker;
        public bool IsShown { get; private set; }

        protected override void Awake()
        {
            this.Hide();
        }

        public void Show(bool isNormal = true)
        {
            this.IsShown = true;

            if (NormalMarker != null)
            {
                this.NormalMarker.SetActive(isNormal);
                this.SimpleMarker.SetActive(!isNormal);
                this.Collider.enabled = true;
            }
        }
        public void Hide()
        {
            this.IsShown = false;

            if (NormalMarker != null)
            {
                this.NormalMarker.SetActive(false);
                this.SimpleMarker.SetActive(false);
                this.Collider.enabled = false;
            }
        }
    }
}
