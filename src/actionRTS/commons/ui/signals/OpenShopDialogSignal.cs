/*
 * Strange signal passing an int click-source id and a ShopTypeEnum to its listeners.
 */
using com.elroria.actionRTS.commons.ui.utils.enums;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.commons.ui.signals
{
    public class OpenShopDialogSignal : Signal<int, ShopTypeEnum>
    {
    }
}
