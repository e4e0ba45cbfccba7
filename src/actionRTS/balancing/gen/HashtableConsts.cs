/*
 * Shared upper-case string keys for hashtable entries: stone amount, wood amount, a plain amount,
 * level and max.
 */
namespace com.elroria.actionRTS.balancing.gen
{
    public static class HashtableConsts
    {
        public const string StoneAmount = "STONEAMOUNT";
        public const string WoodAmount = "WOODAMOUNT";
        public const string Amount = "AMOUNT";
        public const string Level = "LEVEL";
        public const string Max = "MAX";
    }
}
