/*
 * Parameter for NavigationActionType.WaitingTime. Time is a float that stays 0 unless set.
 */
using com.elroria.actionRTS.navigation.enums;

namespace com.elroria.actionRTS.navigation.model.param
{
    public class NavigationActionParam_WaitingTime : ANavigationActionParam
    {
        public float Time { get; set; }

        public override NavigationActionType Type
        {
            get { return NavigationActionType.WaitingTime; }
        }
    }
}
