/*
 * Values for the resources panel: player level, XP, steel and fuel bars, hard currency, and two
 * flags that hide buttons.
 */
using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.commons.ui.vos
{
    public class ResourcesPanelPropertiesVO : IScreenPropertiesVO
    {
        public int PlayerLevel;
        public PropertyBarVO PlayerXp;
        public PropertyBarVO Steel;
        public PropertyBarVO Fuel;
        public long HardCurrency;
        public bool HideHelpButton;

        public bool HideFeedbackButton { get; set; }
    }
}
