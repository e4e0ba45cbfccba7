using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.main.enums;

namespace com.elroria.actionRTS.contexts.main.model.defense.impl
{
    /// <summary>
    /// One storage entry: every owned model of a balancing id, and which of them are free (not
    /// placed on the layout). Models are told apart by ModelUniqueId; handing a model back replaces
    /// the instance kept for its id, so layout clones and storage stay in step.
    /// </summary>
    public class DefenseStorageItemModel : IDefenseStorageItemModel
    {
        private readonly List<IVisualComponent> items = new List<IVisualComponent>();
        private readonly List<IVisualComponent> availableItems = new List<IVisualComponent>();

        public string AssetName { get; set; }

        public int BalancingId { get; set; }

        public int Level { get; set; }

        public DefenseStorageItemStatus Status { get; set; }

        public DefenseStorageItemType Type { get; set; }

        public int AvailableAmount
        {
            get { return availableItems.Count; }
        }

        public int TotalAmount
        {
            get { return items.Count; }
        }

        /// <summary>
        /// Adds owned models; each one starts free.
        /// </summary>
        public void AddItems(List<IVisualComponent> models)
        {
            if (models == null)
            {
                return;
            }

            for (int i = 0; i < models.Count; i++)
            {
                AddItem(models[i]);
            }
        }

        /// <summary>
        /// Adds an owned model as free. A model already known by id is replaced, not doubled.
        /// </summary>
        public void AddItem(IVisualComponent model)
        {
            if (model == null)
            {
                return;
            }

            Replace(items, model);
            Replace(availableItems, model);
        }

        /// <summary>
        /// Drops a model from storage altogether (it left this balancing id, e.g. by an upgrade).
        /// </summary>
        public bool RemoveItem(ServerEntityKey modelId)
        {
            RemoveById(availableItems, modelId);
            return RemoveById(items, modelId);
        }

        /// <summary>
        /// Marks a model taken off the layout as free again.
        /// </summary>
        public void AddAvailableItem(IVisualComponent model)
        {
            if (model == null)
            {
                return;
            }

            Replace(items, model);
            Replace(availableItems, model);
        }

        /// <summary>
        /// Marks a model as placed. False when it was not free.
        /// </summary>
        public bool RemoveAvailableItem(ServerEntityKey modelId)
        {
            return RemoveById(availableItems, modelId);
        }

        /// <summary>
        /// The first free model, or null when all are placed.
        /// </summary>
        public IVisualComponent GetAvailableItem()
        {
            return availableItems.Count > 0 ? availableItems[0] : null;
        }

        public bool TryGetAvailableItem(ServerEntityKey modelId, out IVisualComponent model)
        {
            int index = IndexOf(availableItems, modelId);
            model = index >= 0 ? availableItems[index] : null;
            return model != null;
        }

        /// <summary>
        /// Makes every owned model free again (the layout is about to be re-read).
        /// </summary>
        public void ResetAvailableModels()
        {
            availableItems.Clear();
            availableItems.AddRange(items);
        }

        private static void Replace(List<IVisualComponent> list, IVisualComponent model)
        {
            int index = IndexOf(list, model.ModelUniqueId);
            if (index >= 0)
            {
                list[index] = model;
            }
            else
            {
                list.Add(model);
            }
        }

        private static bool RemoveById(List<IVisualComponent> list, ServerEntityKey modelId)
        {
            int index = IndexOf(list, modelId);
            if (index < 0)
            {
                return false;
            }

            list.RemoveAt(index);
            return true;
        }

        private static int IndexOf(List<IVisualComponent> list, ServerEntityKey modelId)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].ModelUniqueId == modelId)
                {
                    return i;
                }
            }

            return -1;
        }

        public override string ToString()
        {
            return "Storage " + BalancingId + " (" + Type + ", " + Status + "): " + AvailableAmount + "/" + TotalAmount;
        }
    }
}
