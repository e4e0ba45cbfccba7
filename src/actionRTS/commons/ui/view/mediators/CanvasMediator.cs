/*
 * Strange mediator that receives the CanvasView by injection; its Update method has an empty body.
 */
using com.elroria.actionRTS.commons.ui.view.views;
using strange.extensions.mediation.impl;

namespace com.elroria.actionRTS.commons.ui.view.mediators
{
    public class CanvasMediator : Mediator
    {
        [Inject]
        public CanvasView View { get; set; }

        public void Update()
        {
        }
    }
}
