using System.Collections.Generic;
using com.elroria.actionRTS.localization.vos;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.main.popovers.controller.vos
{
    /// <summary>
    /// One resolved line of popover text, with its localization id and replacements already filled.
    /// </summary>
    public class PopoverTextVO
    {
        /// <summary>
        /// Alignment of text in popover box.
        /// </summary>
        public TextAlignment TextAlignment { get; set; }

        /// <summary>
        /// Popover text to show.
        /// </summary>
        public TextLocalizeVO Text { get; set; }
    }

    /// <summary>
    /// Fully resolved popover request passed to the panel view; the texts are already localized
    /// VOs.
    /// </summary>
    public class PopoverVO
    {
        /// <summary>
        /// Target area the popover refers to.
        /// </summary>
        public RectTransform Target { get; set; }

        /// <summary>
        /// Popover texts.
        /// </summary>
        public List<PopoverTextVO> Texts { get; set; }

        /// <summary>
        /// Button that triggers the popover (leave null if not used).
        /// </summary>
        public GameObject Trigger { get; set; }
    }
}
