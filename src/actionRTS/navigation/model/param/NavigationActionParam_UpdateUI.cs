/*
 * Parameter for NavigationActionType.UpdateUI with two hide switches. Both are false by default,
 * so an unset instance hides neither.
 */
using com.elroria.actionRTS.navigation.enums;


namespace com.elroria.actionRTS.navigation.model.param
{
    public class NavigationActionParam_UpdateUI : ANavigationActionParam
    {
        public override NavigationActionType Type
        {
            get { return NavigationActionType.UpdateUI; }
        }

        public bool HidePrimeTime { get; set; }
        public bool HideFeedbackButton { get; set; }
    }

}
