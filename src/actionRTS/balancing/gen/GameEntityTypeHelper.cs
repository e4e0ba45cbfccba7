using Gen.Com.Elroria.Rts.Entities;
using System.Collections.Generic;

namespace com.elroria.actionRTS.balancing.gen
{
    /// <summary>
	/// This is a helper class for the code generation of GameEntityType. It is an enum, which has string representations

    ///
    /// </summary>
	public static class GameEntityTypeHelper
    {
		/// <summary>
		/// Token types of the entities the client builds (GameEntityFactory): the server's entity types.
		/// </summary>
		public enum GameEntityTypeID
		{
			PlayerID = (int)DataEntityTypeNetwork.DataEntityTypeType.PLAYER,
			UnitID = (int)DataEntityTypeNetwork.DataEntityTypeType.UNIT,
			PlayerBaseID = (int)DataEntityTypeNetwork.DataEntityTypeType.PLAYER_BASE,
			PlayerStorageID = (int)DataEntityTypeNetwork.DataEntityTypeType.ITEM_STORAGE,
			AllianceID = (int)DataEntityTypeNetwork.DataEntityTypeType.ALLIANCE,
			BuildingID = (int)DataEntityTypeNetwork.DataEntityTypeType.BUILDING,
			MerchantID = (int)DataEntityTypeNetwork.DataEntityTypeType.MERCHANT
		}

		/// <summary>
		/// Initializes the specified game entity type.
		/// It fills a hashtable of the server enums with string representations
		/// </summary>
		private static void Init()
        {
            // server uses upper case with '_' for separation -> remove every 'wrong' character and insert correct ones
            entityNames = new Dictionary<string, DataEntityTypeNetwork.DataEntityTypeType>();
            // Keys are uppercase with underscores removed, so PLAYER_BASE is stored as
            // "PLAYERBASE". If two values collapse to the same key, the later one overwrites the
            // earlier.
            foreach (DataEntityTypeNetwork.DataEntityTypeType e in System.Enum.GetValues(typeof(DataEntityTypeNetwork.DataEntityTypeType)))
            {
                entityNames[e.ToString().ToUpper().Replace("_", string.Empty)] = e;
            }
        }

        /// <summary>
        /// This is the precedence of entity types.
        /// For simple predecence checks

		/// </summary>
        /// <example>
        /// if(GameEntityTypeHelper.EntityRanks.IndexOf(ge1) > GameEntityTypeHelper.EntityRanks.IndexOf(ge2))
        /// </example>
        public static readonly List<DataEntityTypeNetwork.DataEntityTypeType> EntityRanks = new List<DataEntityTypeNetwork.DataEntityTypeType> { 
             DataEntityTypeNetwork.DataEntityTypeType.PLAYER,
             DataEntityTypeNetwork.DataEntityTypeType.UNIT,
		     DataEntityTypeNetwork.DataEntityTypeType.PLAYER_BASE,
            };

        /// <summary>
        /// The entity names
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, DataEntityTypeNetwork.DataEntityTypeType> entityNames;


		/// <summary>
		/// Tries the get server enum.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="type">The type.</param>
		/// <returns><c>true</c> if the name is known, <c>false</c> otherwise.</returns>
		public static bool TryGetServerEnum(string name, out DataEntityTypeNetwork.DataEntityTypeType type)
        {
            // Builds the table lazily on the first lookup.
            if (entityNames == null)
            {
                Init();
            }
            // Only upper-cases the name, so it must arrive without underscores. For example,
            // "playerBase" matches PLAYER_BASE. A null name throws when ToUpper is called.
            return entityNames.TryGetValue(name.ToUpper(), out type);
        }

    }
}
