/*
 * Scene identifiers held by ISceneModel; None is value 0 and the default.
 */
namespace com.elroria.actionRTS.contexts.main.enums {
    public enum SceneEnum {
        None,
        Transition,
        Start,
        Intro,
        SagaMap,
        Gameplay,
        BaseManagement,
        Defense,
        Reset
    }
}
