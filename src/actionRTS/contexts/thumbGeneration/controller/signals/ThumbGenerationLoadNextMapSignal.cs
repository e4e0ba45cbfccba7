using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.thumbGeneration.controller.signals
{
    /// <summary>
    /// Asks for the next map to render a thumbnail of; answered by
    /// ThumbGenerationLoadNextMapConfirmSignal, or ThumbGenerationEndSignal when none is left.
    /// </summary>
    public class ThumbGenerationLoadNextMapSignal : Signal
    {
    }
}
