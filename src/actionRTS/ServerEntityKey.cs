using System;
using com.elroria.actionRTS.entities.model;
using com.elroria.gameEntity.model;

namespace com.elroria.actionRTS
{
    /// <summary>
    /// Identifies a server entity on the client: the entity's own token plus the token of the entity
    /// that holds it (a unit's building, a building's base). Used as a dictionary key.
    /// </summary>
    [Serializable]
    public struct ServerEntityKey : IEquatable<ServerEntityKey>
    {
        public ServerEntityKey(IGameEntityToken entityToken, IGameEntityToken parentToken)
        {
            EntityToken = entityToken == null ? new GameEntityToken() : new GameEntityToken(entityToken);
            ParentToken = parentToken == null ? new GameEntityToken() : new GameEntityToken(parentToken);
        }

        /// <summary>A key without parent, built from the entity token's parts.</summary>
        public ServerEntityKey(int entityId, int elementId, int type)
            : this(new GameEntityToken(entityId, elementId, type), new GameEntityToken())
        {
        }

        /// <summary>Null in a key that names no entity (a default key).</summary>
        public IGameEntityToken EntityToken { get; private set; }
        public IGameEntityToken ParentToken { get; private set; }

        public int ElementId
        {
            get { return Token(EntityToken).ElementId; }
        }

        public bool Equals(ServerEntityKey other)
        {
            return Same(EntityToken, other.EntityToken) && Same(ParentToken, other.ParentToken);
        }

        private static bool Same(IGameEntityToken a, IGameEntityToken b)
        {
            return Token(a) == Token(b);
        }

        /// <summary>The token's parts; a missing token counts as the zero token.</summary>
        private static GameEntityToken Token(IGameEntityToken token)
        {
            return token == null ? new GameEntityToken() : new GameEntityToken(token);
        }

        public override bool Equals(object obj)
        {
            return obj is ServerEntityKey && Equals((ServerEntityKey)obj);
        }

        public override int GetHashCode()
        {
            GameEntityToken entity = Token(EntityToken), parent = Token(ParentToken);
            return HashCode.Combine(entity.EntityId, entity.ElementId, entity.Type, parent.EntityId, parent.ElementId, parent.Type);
        }

        public static bool operator ==(ServerEntityKey a, ServerEntityKey b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(ServerEntityKey a, ServerEntityKey b)
        {
            return !a.Equals(b);
        }

        public override string ToString()
        {
            GameEntityToken entity = Token(EntityToken), parent = Token(ParentToken);
            return string.Format("[{0},{1},{2}]<[{3},{4},{5}]", entity.EntityId, entity.ElementId, entity.Type, parent.EntityId, parent.ElementId, parent.Type);
        }
    }
}
