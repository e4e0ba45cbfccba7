/*
 * Screen properties that pass a prime days model to its dialog.
 */
using com.elroria.actionRTS.contexts.main.model.PrimeDays;
using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.commons.ui.vos
{
    public class PrimeDaysDialogPropertiesVO : IScreenPropertiesVO
    {
        public IPrimeDaysModel PrimeDaysModel { get; set; }
    }
}
