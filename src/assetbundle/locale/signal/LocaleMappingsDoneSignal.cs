/*
 * Parameterless signal; it carries no data, only the event of dispatch.
 */
using strange.extensions.signal.impl;

namespace com.elroria.assetbundle.locale.signal
{
    public class LocaleMappingsDoneSignal : Signal
    {
        public LocaleMappingsDoneSignal()
        {
        }
    }
}
