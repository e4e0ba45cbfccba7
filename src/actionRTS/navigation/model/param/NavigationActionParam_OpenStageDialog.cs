/*
 * Parameter for NavigationActionType.OpenStageDialog carrying a SagaMapLevelInfoVO, which stays
 * null until a caller assigns one.
 */
using com.elroria.actionRTS.contexts.main.controller.signals.vo;
using com.elroria.actionRTS.navigation.enums;

namespace com.elroria.actionRTS.navigation.model.param
{
    public class NavigationActionParam_OpenStageDialog : ANavigationActionParam
    {
        public SagaMapLevelInfoVO LevelInfoVo { get; set; }

        public override NavigationActionType Type
        {
            get { return NavigationActionType.OpenStageDialog; }
        }
    }
}
