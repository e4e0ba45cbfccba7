namespace com.elroria.actionRTS.balancing.gen
{
    /// <summary>
    /// Ids of balancing properties read by the model builders.
    /// </summary>
    public static class InventoryItemEnum
    {
        public static class Id
        {
            public const int _101003003 = 101003003; // min shooting range
            public const int _101003004 = 101003004; // max shooting range
            public const int _101003005 = 101003005; // shooting angle
            public const int _101003006 = 101003006; // max health points
            public const int _101003007 = 101003007; // damage power
            public const int _101003028 = 101003028; // max shots
        }
    }
}
