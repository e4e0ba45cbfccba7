using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.commons.ui.vos
{
    public class TutorialPanelPropertiesVO : IScreenPropertiesVO
    {
        //empty impl, as without this, properties on Mediators are not possible.
    }
}
