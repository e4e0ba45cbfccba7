/*
 * Write side of ISessionModel; only SessionId has a setter.
 */
namespace com.elroria.actionRTS.contexts.main.model {
    public interface ISessionModelModifier
    {
        bool IsFirstSession { get; }
        int SessionId { get; set; }
    }
}
