/*
 * Empty screen properties passed when OpenPrivateOfferChestDialogCommand opens the chest dialog.
 */
using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.privateoffers.model.vos
{
    public class PrivateOfferChestDialogPropertiesVO : IScreenPropertiesVO
    { }
}
