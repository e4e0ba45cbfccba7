using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.popovers.view.views;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.main.popovers.controller.vos
{
    /// <summary>
    /// Raw popover request from a trigger view, before ShowPopoverCommand resolves the text
    /// replacements.
    /// </summary>
    public class ShowPopoverVO
    {
        /// <summary>
        /// Target area the popover refers to.
        /// </summary>
        public RectTransform Target { get; set; }

        /// <summary>
        /// Popover texts.
        /// </summary>
        public List<PopoverText> Texts { get; set; }

        /// <summary>
        /// Button that triggers the popover (leave null if not used).
        /// </summary>
        public GameObject Trigger { get; set; }
    }
}
