/*
 * Parameterless signal the editor locale init command binds and dispatches.
 */
using strange.extensions.signal.impl;

namespace com.elroria.assetbundle.locale.signal
{
    public class LocaleInitializedSignal : Signal
    {
        public LocaleInitializedSignal()
        {
        }
    }
}
