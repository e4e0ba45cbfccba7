/*
 * Serializable grouping of a container object with a filled and an empty shot image.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace com.elroria.actionRTS.contexts.gameplay.view.views.ui.impl
{
    [Serializable]
    public class ShotDisplayView
    {
        public GameObject Container;
        public Image Shot;
        public Image EmptyShot;
    }
}
