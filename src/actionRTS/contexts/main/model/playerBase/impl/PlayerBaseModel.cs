/*
 * Holds the player base's slots keyed by slot ID, using a dictionary for lookup and a parallel
 * list that keeps the IDs in insertion order. AddSlot and RemoveSlot update both collections
 * together so they stay in step, and ClearSlots empties both.
 */
using System.Collections.Generic;

namespace com.elroria.actionRTS.contexts.main.model.playerBase.impl
{
    public class PlayerBaseModel : IPlayerBaseModel
    {
        private readonly Dictionary<int, PlayerBaseSlotModel> slotsDict = new Dictionary<int, PlayerBaseSlotModel>();
        private readonly List<int> slotsIdsList = new List<int>();

        public void AddSlot(PlayerBaseSlotModel slot)
        {
            // A slot whose ID is already present is ignored, so the first slot added under an ID
            // is the one kept.
            if (slotsDict.ContainsKey(slot.SlotID))
            {
                return;
            }

            slotsDict[slot.SlotID] = slot;
            slotsIdsList.Add(slot.SlotID);
        }

        public void ClearSlots()
        {
            slotsDict.Clear();
            slotsIdsList.Clear();
        }

        public void RemoveSlot(int id)
        {
            if (slotsDict.ContainsKey(id))
            {
                slotsIdsList.Remove(id);
                slotsDict.Remove(id);
            }
        }

        public List<int> GetSlotsIDs()
        {
            // Returns a fresh copy in insertion order, so callers can change the result without
            // touching the model's own list.
            List<int> result = new List<int>();
            for(int i = 0; i < slotsIdsList.Count; i++)
            {
                result.Add(slotsIdsList[i]);
            }

            return result;
        }

        public IPlayerBaseSlotModel GetSlot(int id)
        {
            if(slotsDict.ContainsKey(id))
            {
                return slotsDict[id];
            }

            return null;
        }
    }
}
