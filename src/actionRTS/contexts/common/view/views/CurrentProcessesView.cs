/*
 * Empty view that CurrentProcessesMediator injects; all the behaviour lives there.
 */
using strange.extensions.mediation.impl;

namespace com.elroria.actionRTS.contexts.common.view.views
{
    public class CurrentProcessesView : View
    {

    }
}
