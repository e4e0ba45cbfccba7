using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.enums;

namespace com.elroria.actionRTS.contexts.main.model.defense.impl
{
    /// <summary>
    /// The per-type placement limits of the layout being edited; filled by the defense service.
    /// </summary>
    public class DefenseRequirementsModel
    {
        public DefenseRequirementsModel()
        {
            Requirements = new Dictionary<DefenseStorageItemType, DefenseRequirementItemModel>();
        }

        public Dictionary<DefenseStorageItemType, DefenseRequirementItemModel> Requirements { get; set; }
    }
}
