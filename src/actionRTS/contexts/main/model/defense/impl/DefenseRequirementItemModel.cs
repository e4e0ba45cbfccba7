using com.elroria.actionRTS.contexts.main.enums;

namespace com.elroria.actionRTS.contexts.main.model.defense.impl
{
    /// <summary>
    /// How many items of one storage type stand on the layout, against how many the player's level
    /// asks for (and allows).
    /// </summary>
    public class DefenseRequirementItemModel : IDefenseRequirementItemModel
    {
        public DefenseStorageItemType Type { get; set; }

        public int CurrentAmount { get; set; }

        public int RequiredAmount { get; set; }

        public bool IsFulfilled
        {
            get { return CurrentAmount >= RequiredAmount; }
        }

        public override string ToString()
        {
            return Type + ": " + CurrentAmount + "/" + RequiredAmount;
        }
    }
}
