using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.common.view.views
{
    /// <summary>
    /// Pairs an id with a transform that interface elements can be placed under.
    /// </summary>
    [System.Serializable]
    public class VisualAnchor
    {
        public Transform Anchor;
        public string Id;
    }

    /**
	* 	Component to keep a list of MonoBehaviour in the Visual hierarchy
	*	It is used to create the UI: UI parent elements can be added
	*/
    public class VisualAnchors : MonoBehaviour
    {
        public List<VisualAnchor> Anchors;

        /// <summary>
        /// Returns the first anchor whose Id matches. A duplicate id is never found, and a missing
        /// one gives false and null. Anchors must not be null.
        /// </summary>
        public bool TryGetAnchor(string anchorId, out Transform anchorTransform)
        {
            VisualAnchor anchor = Anchors.FirstOrDefault(existingAnchor => existingAnchor.Id == anchorId);
            anchorTransform = anchor != null ? anchor.Anchor : null;
            return anchor != null;
        }
    }
}
