/*
 * Game entity node that combines an inventory of item values with a buff system, and sits in a
 * parent/child tree of entities. Buffs applied to an entity flow down to all its descendants
 * through the recursive AddBuff/CascadeBuff and RemoveBuff paths. A per-buff counter matches buffs
 * the client applied early against the server's later copies. Inventory and BuffSystem are
 * assigned after construction, so inventory and buff calls need them set first, and Dispose sets
 * them to null again.
 */
using System;
using System.Collections.Generic;
using System.Text;

using com.elroria.gameEntity.systems;
using com.elroria.gameEntity.systems.composite;
using com.elroria.gameEntity.model;
using com.elroria.gameEntity.model.items.components;
using com.elroria.gameEntity.model.items;
using Gen.Com.Elroria.Rts.Entities;

namespace com.elroria.gameEntity
{
	
	public abstract class AGameEntity : ITreeComponent
	{
		
		protected AGameEntity(IGameEntityToken gameEntityToken)
		{
			GameEntityToken = gameEntityToken;
			childEntities = new List<AGameEntity>();
			clientBuffs = new Dictionary<Buff, int>();
		}
		
		public IGameEntityToken GameEntityToken { get; set; }
		public AGameEntity Parent { get; set; }
		public IGameEntityToken ParentEntityToken { get; set; }
		public BuffSystem BuffSystem { get; set; }
		public Inventory Inventory { protected get; set; }
		
		public virtual bool IsOwnEntity { get; set; }
		
		public virtual void InitEntity() { }
		
		public List<int> GetFilteredItemIDsFromInventory(int mask)
		{
			return Inventory.GetFilteredItemIDs(mask);
		}
		
		#region Inventory
		public double GetValue(int itemID)
		{
			return Inventory.GetValue(itemID);
		}

		public int GetIntValue(int itemId)
		{
			return Inventory.GetIntValue(itemId);
		}

		public long GetLongValue(int itemId)
		{
			return Inventory.GetLongValue(itemId);
		}

		public void SetValue(int itemID, double value, bool force = false)
		{
			Inventory.SetValue(itemID, value, force);
		}
		public bool HasItem(int itemID)
		{
			return Inventory.HasItem(itemID);
		}
		
		public bool IsValueMaxedOut(int itemId)
		{
			return Inventory.IsMaxed(itemId);
		}
		#endregion

		#region Parent/Children
		/// <summary>
		/// Links both directions and copies the parent's token, but does not detach this entity
		/// from an earlier parent, so re-parenting callers must remove it from the old parent
		/// first.
		/// </summary>
		public void SetParent(AGameEntity parentEntity)
		{
			Parent = parentEntity;
			parentEntity.AddChildGameEntity(this);
			ParentEntityToken = parentEntity.GameEntityToken;
		}

		public AGameEntity GetParent()
		{
			return Parent;
		}
		
		public void AddChildGameEntity(ITreeComponent entity)
		{
			childEntities.Add(entity as AGameEntity);
		}
		
		public void RemoveChildGameEntity(ITreeComponent entity)
		{
			childEntities.Remove(entity as AGameEntity);
		}
		#endregion
		
		#region Buff

		/// <summary>
		/// Per buff, counts client-side applications the server has not yet confirmed;
		/// RemoveClientBuff can bring an entry to zero or below.
		/// </summary>
		private Dictionary<Buff, int> clientBuffs;
		/// <summary>
		/// A positive count means the client already applied this buff, so the server copy only
		/// uses up one count. Example: after two AddClientBuff calls the count is 2, the next two
		/// server adds bring it to 0 without touching BuffSystem, and a third applies the buff.
		/// </summary>
		public void AddServerBuff(Buff buff) 
		{
			int clientBuffCounter;
			if (!clientBuffs.TryGetValue(buff, out clientBuffCounter) || clientBuffCounter <= 0)
			{
				AddBuff(buff, true);
			}
			else
			{
				clientBuffs[buff]--;
			}
		}

		public void AddClientBuff(Buff buff) 
		{
			if (clientBuffs.ContainsKey(buff))
			{
				clientBuffs[buff]++;
			}
			else
			{
				clientBuffs[buff] = 1;
			}
			AddBuff(buff, true);
		}
		
		public void RemoveClientBuff(Buff buff) 
		{
			if (clientBuffs.ContainsKey(buff))
			{
				clientBuffs[buff]--;
			}
			else
			{
				// A removal with no earlier client add records -1, and any count of zero or below
				// lets AddServerBuff apply the buff normally.
				clientBuffs[buff] = -1;
			}
			RemoveBuff(buff, true);
		}

		
		/// <summary>
		/// Only the entity that receives the buff stores it; each descendant gets it with false
		/// through CascadeBuff, which recurses through every child's AddBuff.
		/// </summary>
		private void AddBuff(Buff buff, bool storeBuff)
		{
			BuffSystem.AddBuff(buff, storeBuff);
			CascadeBuff(buff);
		}

		private void CascadeBuff(Buff buff)
		{
			for(int i = 0; i < childEntities.Count; i++)
			{
				AGameEntity childEntity = childEntities[i];
				childEntity.AddBuff(buff, false);
			}
		}
		
		/// <summary>
		/// Unlike RemoveBuff, each child recurses through RemoveServerBuff, so stored copies are
		/// removed at every level.
		/// </summary>
		public void RemoveServerBuff(Buff buff)
		{
			BuffSystem.RemoveBuff(buff, true);
			for (int i = 0; i < childEntities.Count; i++)
			{
				AGameEntity entity = childEntities[i];
				entity.RemoveServerBuff(buff);
			}
		}
		
		public void RemoveBuff(Buff buff, bool removeStoredBuff)
		{
			BuffSystem.RemoveBuff(buff, removeStoredBuff);
			for (int i = 0; i < childEntities.Count; i++)
			{
				AGameEntity entity = childEntities[i];
				entity.RemoveBuff(buff, false);
			}
		}
		
		public List<Buff> GetCascadingBuffForItemId(int propertyId)
		{
			return BuffSystem.GetCascadingBuffsForPropertyId(propertyId);
		}
		
		#endregion
		
		#region Cascading Children
		
		/// <summary>
		/// Pushes every buff this entity holds down its subtree, as the parent-change command does
		/// after attaching a child.
		/// </summary>
		public void CascadeBuffsToChildEntities()
		{
			for(int i=0;i<BuffSystem.GetAllBuffs().Count;i++)
			{
				Buff buff = BuffSystem.GetAllBuffs()[i];
				CascadeBuff(buff);
			}
		}

		public List<AGameEntity> GetChildren()
		{
			return childEntities;
		}
		
		#endregion
		
		/// <summary>
		/// Strips each buff from this entity and its subtree before resetting the buff system and
		/// restoring inventory defaults.
		/// </summary>
		public void Reset()
		{
			for(int i=0;i<BuffSystem.GetAllBuffs().Count;i++)
			{
				Buff buff = BuffSystem.GetAllBuffs()[i];
				RemoveServerBuff(buff);
			}
			
			BuffSystem.Reset();
			Inventory.ResetToDefaultValues();
		}

		private List<AGameEntity> childEntities;

		public void Dispose()
		{
			if (Parent != null)
			{
				Parent.RemoveChildGameEntity(this);
				Parent = null;
			}
			
			BuffSystem.Dispose();
			BuffSystem = null;
			Inventory.Dispose();
			Inventory = null;

			childEntities.Clear();
			childEntities = null;
		}
		
		public override string ToString ()
		{
			// A header with the readable type name and the token IDs, then one line per inventory
			// item, and buffable items also list their buffs.
			StringBuilder retStr = new StringBuilder(String.Format("Entity Type: {0} Entity ID: {1} Element ID: {2} \n", DataEntityTypeNetwork.DataEntityTypeNameFromInt(GameEntityToken.Type), GameEntityToken.EntityId, GameEntityToken.ElementId));
			retStr.Append ("-----------\n");
			List<int> inventoryItems = Inventory.GetAllItemIDs();
			int len = inventoryItems.Count;
			for (int i = 0; i < len; i++) 
			{
				InventoryItem currentItem = Inventory.GetItem(inventoryItems[i]);
				string type = currentItem.GetType().ToString();
				string name = currentItem.Name;
				string itemValue = currentItem.Value.ToString();
				retStr.Append(String.Format("\nItemID: {0} Name: {1} Type: {2} Value: {3}", currentItem.Id, name, type, itemValue));
				
				if (currentItem is BuffablePropertyItem)
				{
					retStr.Append( (currentItem as BuffablePropertyItem).PrintBuffs(Inventory));
				}
			}

			return retStr.ToString();

		}
		
	}
	
}
