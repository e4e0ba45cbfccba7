using System.Collections.Generic;
using com.elroria.gameEntity.helpers;
using com.elroria.gameEntity.vos.balancing;
using com.elroria.gameEntity.vos.balancing.entities;
using com.elroria.gameEntity.vos.balancing.items;
using com.elroria.gameEntity.vos.balancing.masks;

namespace com.elroria.gameEntity.model
{
    /// <summary>
    /// The loaded balancing data: every item node by id, the id masks and the inventory
    /// definitions. Filled once at startup by the load commands.
    /// </summary>
    public class BalancingModel
    {
        private readonly Dictionary<int, IItemNodeVO> items = new Dictionary<int, IItemNodeVO>();
        private readonly List<int> sortedIds = new List<int>();
        private bool sorted = true;
        private readonly Dictionary<int, IMaskItemNodeVO> masks = new Dictionary<int, IMaskItemNodeVO>();
        private readonly Dictionary<int, List<int>> idsByMask = new Dictionary<int, List<int>>();
        private readonly Dictionary<int, IInventoryVO> inventories = new Dictionary<int, IInventoryVO>();

        public IVersionInfoVO VersionInfoVO { get; set; }

        /// <summary>
        /// A later node with the same id replaces the earlier one.
        /// </summary>
        public void AddItemVO(IItemNodeVO vo)
        {
            if (vo == null)
            {
                return;
            }
            if (!items.ContainsKey(vo.Id))
            {
                sortedIds.Add(vo.Id);
                sorted = false;
            }
            items[vo.Id] = vo;
            idsByMask.Clear();
        }

        public void AddMaskVO(IMaskItemNodeVO vo)
        {
            masks[vo.Id] = vo;
            idsByMask.Remove(vo.Id);
        }

        public void AddInventoryVO(IInventoryVO vo)
        {
            inventories[vo.InventoryId] = vo;
        }

        public IInventoryVO GetInventoryVO(int inventoryId)
        {
            IInventoryVO vo;
            inventories.TryGetValue(inventoryId, out vo);
            return vo;
        }

        /// <summary>
        /// Null for an unknown id.
        /// </summary>
        public IItemNodeVO GetItemVO(int id)
        {
            IItemNodeVO vo;
            items.TryGetValue(id, out vo);
            return vo;
        }

        /// <summary>
        /// Null for an unknown id or a node of another kind.
        /// </summary>
        public T GetItemVO<T>(int id) where T : class
        {
            return GetItemVO(id) as T;
        }

        public IPropertyItemNodeVO GetPropertyItemVOById(int id)
        {
            return GetItemVO<IPropertyItemNodeVO>(id);
        }

        public IMaskItemNodeVO GetMask(int maskId)
        {
            IMaskItemNodeVO vo;
            masks.TryGetValue(maskId, out vo);
            return vo;
        }

        /// <summary>
        /// The ids of all items the mask selects, in rising order; empty for an unknown mask. The
        /// list is cached, do not change it.
        /// </summary>
        public List<int> GetItemIdsByMask(int maskId)
        {
            List<int> ids;
            if (idsByMask.TryGetValue(maskId, out ids))
            {
                return ids;
            }
            if (!sorted)
            {
                sortedIds.Sort();
                sorted = true;
            }
            ids = IdMaskHelper.FilterItemsByMask(GetMask(maskId), sortedIds);
            idsByMask[maskId] = ids;
            return ids;
        }

        /// <summary>
        /// The nodes of kind T the mask selects, in rising id order, as a new list.
        /// </summary>
        public List<T> GetItemsByIdMask<T>(int maskId) where T : class
        {
            List<int> ids = GetItemIdsByMask(maskId);
            List<T> result = new List<T>(ids.Count);
            for (int i = 0; i < ids.Count; i++)
            {
                T vo = items[ids[i]] as T;
                if (vo != null)
                {
                    result.Add(vo);
                }
            }
            return result;
        }

        /// <summary>
        /// Every item id, in rising order.
        /// </summary>
        public List<int> GetAllItemIds()
        {
            if (!sorted)
            {
                sortedIds.Sort();
                sorted = true;
            }
            return new List<int>(sortedIds);
        }
    }
}
