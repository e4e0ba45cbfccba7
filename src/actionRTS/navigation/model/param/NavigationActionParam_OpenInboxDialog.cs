/*
 * Data-free parameter reporting NavigationActionType.OpenInboxDialog, and it is waited on by
 * default through the base constructor.
 */
using com.elroria.actionRTS.navigation.enums;

namespace com.elroria.actionRTS.navigation.model.param
{
    public class NavigationActionParam_OpenInboxDialog : ANavigationActionParam
    {
        public override NavigationActionType Type
        {
            get { return NavigationActionType.OpenInboxDialog; }
        }
    }
}
