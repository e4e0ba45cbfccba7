/*
 * Parameter for a character dialog action. NavigationHandlerService.AddStep ends a step after this
 * action unless it is the last one, so the actions dialog, wait, dialog become the steps [dialog]
 * and [wait, dialog].
 */
using com.elroria.actionRTS.navigation.enums;

namespace com.elroria.actionRTS.navigation.model.param
{
    public class NavigationActionParam_ShowCharacterDialog : ANavigationActionParam
    {
        public NavigationActionParam_ShowCharacterDialog()
        {
            CharacterType = 0;
        }

        public NavigationActionAdvisorPosition AdvisorPosition { get; set; }
        public string TextID { get; set; }
        public int CharacterType { get; set; }

        public override NavigationActionType Type
        {
            get { return NavigationActionType.ShowCharacterDialog; }
        }
    }
}
