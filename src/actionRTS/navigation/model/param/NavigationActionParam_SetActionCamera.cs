/*
 * Parameter for NavigationActionType.SetActionCamera. IsEnabled is false unless a caller sets it
 * true.
 */
using com.elroria.actionRTS.navigation.enums;

namespace com.elroria.actionRTS.navigation.model.param
{
    public class NavigationActionParam_SetActionCamera : ANavigationActionParam
    {
        public bool IsEnabled { get; set; }

        public override NavigationActionType Type
        {
            get { return NavigationActionType.SetActionCamera; }
        }
    }
}
