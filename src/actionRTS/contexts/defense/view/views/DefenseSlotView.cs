/*
 * Marks one defense slot tile. SetProperties stores the tile's key and moves the object to the
 * tile's world position. Highlight and Unhighlight switch the visible mesh and the BoxCollider
 * together, so physics and raycasts can hit the slot only while it is highlighted. Awake starts it
 * hidden.
 */
using UnityEngine;
using com.elroria.actionRTS.commons;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.gameplay.model.map.impl;
using com.elroria.actionRTS.commons.map.utils.helpers;
using com.elroria.actionRTS.contexts.main.model;

namespace com.elroria.actionRTS.contexts.defense.view.views
{
    [RequireComponent(typeof(BoxCollider))]
    public class DefenseSlotView : MonoBehaviourBase
    {
        [SerializeField]
        protected MeshRenderer MeshRenderer;

        private BoxCollider boxCollider;

        public ServerEntityKey ModelUniqueId { get; private set; }

        public override void Awake()
        {
            base.Awake();
            tag = "DefenseSlot";
            // Cached before Unhighlight runs, because Unhighlight needs the collider.
            boxCollider = GetComponent<BoxCollider>();
            Unhighlight();
        }

        public void Highlight()
        {
            MeshRenderer.gameObject.SetActive(true);
            boxCollider.enabled = true;
        }

        public void Unhighlight()
        {
            MeshRenderer.gameObject.SetActive(false);
            boxCollider.enabled = false;
        }

        public void SetProperties(ITileModel tileModel)
        {
            ModelUniqueId = tileModel.ModelUniqueId;
            transform.position = MapHelper.GetWorldPosition(tileModel.Position);
        }
    }
}
