/*
 * Stores the session number. Only a SessionId of exactly 1 counts as the first session.
 */
namespace com.elroria.actionRTS.contexts.main.model.impl
{
    public class SessionModel : ISessionModel, ISessionModelModifier
    {
        public int SessionId { get; set; }

        public bool IsFirstSession { get { return SessionId == 1; } }
    }
}
