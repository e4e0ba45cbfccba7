/*
 * Empty Strange IoC view; it adds no behaviour or state of its own.
 */
using strange.extensions.mediation.impl;

namespace com.elroria.actionRTS.navigation.view.views
{
    public class NavigationHandlerView : View
    {
    }
}
