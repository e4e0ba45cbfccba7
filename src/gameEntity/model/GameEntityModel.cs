using System.Collections.Generic;
using com.elroria.gameEntity.entities.factories;
using com.elroria.gameEntity.model.vos;
using GameEntity;

namespace com.elroria.gameEntity.model
{
    /// <summary>
    /// All known game entities by token (entity id, element id and type).
    /// </summary>
    public class GameEntityModel
    {
        private readonly Dictionary<IGameEntityToken, AGameEntity> entities =
            new Dictionary<IGameEntityToken, AGameEntity>(new TokenComparer());

        [Inject]
        public AGameEntityFactory GameEntityFactory { get; set; }

        public bool HasEntity(IGameEntityToken token)
        {
            return token != null && entities.ContainsKey(token);
        }

        /// <summary>
        /// Null for a null or unknown token.
        /// </summary>
        public AGameEntity GetGameEntity(IGameEntityToken token)
        {
            AGameEntity entity;
            if (token == null || !entities.TryGetValue(token, out entity))
            {
                return null;
            }
            return entity;
        }

        public void RemoveGameEntity(IGameEntityToken token)
        {
            if (token != null)
            {
                entities.Remove(token);
            }
        }

        /// <summary>
        /// Returns the known entity, or creates one with the factory (which may create its parent
        /// first). Null when the factory knows no entity of the token's type.
        /// </summary>
        public AGameEntity CreateOrGetGameEntity(GameEntityCreationVO entityCreation, out bool isEntityNewlyCreated)
        {
            AGameEntity entity = GetGameEntity(entityCreation.Token);
            if (entity != null)
            {
                isEntityNewlyCreated = false;
                return entity;
            }
            entity = GameEntityFactory.Create(entityCreation);
            isEntityNewlyCreated = entity != null;
            if (entity != null)
            {
                entities[entityCreation.Token] = entity;
            }
            return entity;
        }

        /// <summary>
        /// The first entity of that type, or null.
        /// </summary>
        public AGameEntity GetEntityByType(EntityType type)
        {
            foreach (KeyValuePair<IGameEntityToken, AGameEntity> pair in entities)
            {
                if (pair.Key.Type == (int)type)
                {
                    return pair.Value;
                }
            }
            return null;
        }

        public List<AGameEntity> GetAllEntities()
        {
            return new List<AGameEntity>(entities.Values);
        }

        private class TokenComparer : IEqualityComparer<IGameEntityToken>
        {
            public bool Equals(IGameEntityToken a, IGameEntityToken b)
            {
                if (a == null || b == null)
                {
                    return a == null && b == null;
                }
                return a.EntityId == b.EntityId && a.ElementId == b.ElementId && a.Type == b.Type;
            }

            public int GetHashCode(IGameEntityToken t)
            {
                return (t.EntityId * 397 ^ t.ElementId) * 31 + t.Type;
            }
        }
    }
}
