/*
 * Parameter for NavigationActionType.ShowTextAlert. The alert content travels as a
 * ShowTextAlertVO, which is null until a caller sets it.
 */
using com.elroria.actionRTS.commons.ui.signals.vo;
using com.elroria.actionRTS.navigation.enums;

namespace com.elroria.actionRTS.navigation.model.param
{
    public class NavigationActionParam_ShowTextAlert : ANavigationActionParam
    {
        public ShowTextAlertVO ShowTextAlertVO { get; set; }

        public override NavigationActionType Type
        {
            get { return NavigationActionType.ShowTextAlert; }
        }
    }
}
