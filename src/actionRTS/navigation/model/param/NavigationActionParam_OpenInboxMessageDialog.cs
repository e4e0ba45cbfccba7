/*
 * Parameter for NavigationActionType.OpenInboxMessageDialog. MessageId stays 0 unless a caller
 * sets it.
 */
using com.elroria.actionRTS.navigation.enums;

namespace com.elroria.actionRTS.navigation.model.param
{
    public class NavigationActionParam_OpenInboxMessageDialog : ANavigationActionParam
    {
        public int MessageId { get; set; }

        public override NavigationActionType Type
        {
            get { return NavigationActionType.OpenInboxMessageDialog; }
        }
    }
}
