/*
 * Raised when thumbnail generation ends; the mediator only logs it.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.thumbGeneration.view.signals {
    public class ThumbGenerationEndSignal : Signal {}
}
