using com.elroria.actionRTS.commons.ui.utils.enums;
using com.elroria.actionRTS.localization.vos;
using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.commons.ui.vos
{
    /// <summary>
    ///     Value object for the Text Alert Dialog, used to pass the text content and type that will be displayed via Mediator.
    /// </summary>
    public class TextAlertPropertiesVO : IScreenPropertiesVO
    {
        public TextLocalizeVO AlertTextVO { get; set; }

        public TextAlertTypeEnum AlertType { get; set; }
    }
}
