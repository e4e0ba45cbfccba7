using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.model.map;

namespace com.elroria.actionRTS.contexts.main.model.defense.impl
{
    /// <summary>
    /// Everything the player owns for the defense layout: one storage entry per balancing id, and
    /// the gate, which is always placed and never stored.
    /// </summary>
    public class DefenseStorageModel
    {
        public DefenseStorageModel()
        {
            DefenseItems = new List<DefenseStorageItemModel>();
        }

        public IVisualComponent Gate { get; set; }

        public List<DefenseStorageItemModel> DefenseItems { get; set; }
    }
}
