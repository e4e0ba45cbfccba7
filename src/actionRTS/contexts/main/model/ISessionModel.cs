/*
 * Declares read-only session data: a first-session flag and a session id.
 */
namespace com.elroria.actionRTS.contexts.main.model {
    public interface ISessionModel {
        bool IsFirstSession { get; }
        int SessionId { get; }
    }
}
