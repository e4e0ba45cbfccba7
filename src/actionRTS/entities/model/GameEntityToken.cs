/*
 * Identifies one server entity by entity id, element id and type. It converts to and from the
 * network token and provides value equality, hashing, a string key and an order by type rank.
 */
using System;
using com.elroria.actionRTS.balancing.gen;
using com.elroria.gameEntity.model;
using Gen.Com.Elroria.Rts.Entities;
using UnityEngine;

namespace com.elroria.actionRTS.entities.model
{
    /// <summary>
    /// The <see cref="GameEntityToken" /> is a wrapper around the <see cref="DataBuffEntityTokenNetwork" />
    /// entity token itself.
    ///
    /// The interface to the server entities holds the token as a unique identifier of
    /// a certain entity, and this struct contains the necessary information with an
    /// entityId, an elementId and a type for complete ID.
    /// </summary>
    [Serializable]
    public struct GameEntityToken : IComparable<IGameEntityToken>, IGameEntityToken
    {
		[SerializeField]
		private int _entityId;
		
		[SerializeField]
		private int _type;
		
		[SerializeField]
	    private int _elementId;
	    
	    public GameEntityToken(int entityId, int elementId, int dataEntityType)
	    {
		    _entityId = entityId;
		    _type = dataEntityType;
		    _elementId = elementId;
	    }
	    
	    public GameEntityToken(DataBuffEntityTokenNetwork networkToken)
	    {
		    _entityId = networkToken.EntityId;
		    _elementId = networkToken.ElementId;
		    // The network enum is stored as its int; ToEntityTokenNetwork casts it back the other
		    // way.
		    _type = (int)networkToken.Type.Value;
	    }
	    
	    public GameEntityToken(IGameEntityToken token)
	    {
		    _type = token.Type;
		    _entityId = token.EntityId;
		    _elementId = token.ElementId;
	    }
	    
		public int EntityId
		{
			get
			{
				return _entityId;
			}
		}

		public int Type
		{
			get
			{
				return _type;
			}
		}

		public int ElementId
		{
			get
			{
				return _elementId;
			}
		}

	    public DataBuffEntityTokenNetwork ToEntityTokenNetwork()
	    {
		    return new DataBuffEntityTokenNetwork()
		    {
			    Type = new DataEntityTypeNetwork { Value = (DataEntityTypeNetwork.DataEntityTypeType)this._type },
			    ElementId = this._elementId,
			    EntityId = this._entityId
		    };
	    }
		
		/// <summary>
		/// Joins the ids in entity, element, type order: entity 5, element 7, type 2 gives "5_7_2".
		/// The separators keep entity 1 with element 23 apart from entity 12 with element 3.
		/// </summary>
		public string GetDictionaryKey()
		{
			return this.EntityId + "_" + this.ElementId + "_" + this.Type;
		}
		
		public override string ToString()
		{
			return "EntityId: " + this.EntityId + ", ElementId: " + this.ElementId + ", Type: " + this.Type;
		}

        /// <summary>
        /// Only Type affects the order, through each type's index in EntityRanks. A type at index 0
        /// against one at index 2 gives -2 and returns 1, so the earlier rank sorts later. Tokens
        /// of the same type compare as 0 whatever their ids.
        /// </summary>
        public int CompareTo(IGameEntityToken other)
        {
            int intRankDifference = GameEntityTypeHelper.EntityRanks.IndexOf((DataEntityTypeNetwork.DataEntityTypeType)Type) - GameEntityTypeHelper.EntityRanks.IndexOf((DataEntityTypeNetwork.DataEntityTypeType)other.Type);

            if (intRankDifference < 0)
                return 1;
            else if (intRankDifference > 0)
                return -1;
            else
                return 0;
        }

		public override bool Equals(object obj)
		{
			// Only a boxed GameEntityToken can be equal; another IGameEntityToken implementation
			// with the same three values is not.
			if (obj is GameEntityToken)
			{
				GameEntityToken other = (GameEntityToken)obj;
				
				return other.EntityId == this.EntityId && other.Type == this.Type && other.ElementId == this.ElementId;
			}
			return false;
		}

		public override int GetHashCode()
		{
			// XOR keeps equal tokens on equal hashes. Entity 1 with element 2 and entity 2 with
			// element 1 share a hash, but Equals still tells them apart.
			return this.EntityId.GetHashCode() ^ this.ElementId.GetHashCode() ^ this.Type.GetHashCode();
		}

		public static bool operator ==(GameEntityToken t1,GameEntityToken t2)
		{
			return t1.EntityId == t2.EntityId && t1.ElementId == t2.ElementId && t1.Type == t2.Type;
		}
		
		public static bool operator !=(GameEntityToken t1,GameEntityToken t2)
		{
			return (t1.EntityId != t2.EntityId || t1.ElementId != t2.ElementId || t1.Type != t2.Type); 
		}
    }
}
