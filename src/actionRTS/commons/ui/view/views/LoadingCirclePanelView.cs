/*
 * A panel that starts fading in as soon as Unity calls Start, after the base panel setup.
 */
using UnityEngine;
using com.elroria.actionRTS.ui.view.views;

namespace com.elroria.actionRTS.commons.ui.view.views
{
    public class LoadingCirclePanelView : PanelScreenView
    {

        protected override void Start()
        {
            base.Start();
            FadeIn();
        }
    }
}
