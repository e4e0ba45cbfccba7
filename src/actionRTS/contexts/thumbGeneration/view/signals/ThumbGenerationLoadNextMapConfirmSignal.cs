/*
 * Carries the next map model and the file name its thumbnail screenshot is saved under.
 */
using com.elroria.actionRTS.contexts.gameplay.model.map;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.thumbGeneration.view.signals
{
    public class ThumbGenerationLoadNextMapConfirmSignal : Signal<IMapModel, string> {}
}
