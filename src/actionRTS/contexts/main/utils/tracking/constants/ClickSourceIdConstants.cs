/*
 * Seventeen click source ids numbered 0 through 16 in declaration order, with Unknown as 0; each
 * value is distinct. They are static fields, not constants, so their values are read at run time
 * rather than inlined.
 */
namespace com.elroria.actionRTS.contexts.main.utils.tracking.constants
{
    public static class ClickSourceIdConstants
    {
        public static int Unknown = 0;
        public static int MainMenuPanel = 1;
        public static int ResourcePanel = 2;
        public static int MissingResources = 3;
        public static int SpawnUnit = 4;
        public static int UseSupportTool = 5;
        public static int RepairSingleUnit = 6;
        public static int RepairAllUnits = 7;
        public static int UnlockBuildingSlot = 8;
        public static int ConstructBuilding = 9;
        public static int UpgradeBuilding = 10;
        public static int FinishBuilding = 11;
        public static int DoAPaymentQuest = 12;
        public static int ConsumableItemPurchase = 13;
        public static int AllianceFounding = 14;
        public static int ItemShop = 15;
        public static int EmptyInventory = 16;
    }
}
