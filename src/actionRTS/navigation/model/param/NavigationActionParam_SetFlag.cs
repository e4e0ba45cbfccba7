/*
 * Parameter for NavigationActionType.SetFlag carrying an int Flags value, which defaults to 0.
 */
using com.elroria.actionRTS.navigation.enums;

namespace com.elroria.actionRTS.navigation.model.param
{
    public class NavigationActionParam_SetFlag : ANavigationActionParam
    {
        public int Flags { get; set; }

        public override NavigationActionType Type
        {
            get { return NavigationActionType.SetFlag; }
        }
    }
}
