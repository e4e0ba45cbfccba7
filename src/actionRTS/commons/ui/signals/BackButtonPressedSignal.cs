/*
 * Parameterless signal announcing that the back button was pressed.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.commons.ui.signals
{
    public class BackButtonPressedSignal : Signal { }
}
