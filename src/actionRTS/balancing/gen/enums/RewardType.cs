/*
 * Reward kinds with implicit values from Default 0 to Demolish 9, where the lootbox, new-user,
 * unit and defense rewards each have their own entry.
 */
using System;

namespace com.elroria.actionRTS.balancing.gen.enums
{
    [Serializable]
    public enum RewardType
    {
        Default,
        Destruction,
        Scaleable,
        DefaultLootbox,
        FirstTimeThreeStarsLootbox,
        NewUser,
        Unit,
        Defense,
        PvpPoints,
        Demolish,
    }
}
