/*
 * Strategy for handling entity updates: PreProcess, PostProcess or Ignore.
 */
namespace com.elroria.actionRTS.contexts.main.controller.enums {
    public enum EntityUpdatesHandlingStrategy {
        PreProcess,
        PostProcess,
        Ignore
    }
}
