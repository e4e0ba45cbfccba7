/*
 * Condition kinds to check: building, defense, unit and player levels, amounts collected or spent,
 * stars, victories, loot, spawns, and social actions. Values run from BuildingLevel 0 to
 * OpenInboxMessage 22.
 */
using System;

namespace com.elroria.actionRTS.balancing.gen.enums
{
    [Serializable]
    public enum ConditionType
    {
        BuildingLevel,
        DefenseLevel,
        Collect,
        Spend,
        CollectStarsPve,
        CollectStarsPvp,
        HaveStarsPve,
        HaveUnlockedSagaMapLevel,
        OneStarVictoryPve,
        ThreeStarVictoryPve,
        ThreeStarVictoryHardPve,
        Destroy,
        LootPvp,
        LootPvpDefending,
        LootPve,
        UnitLevel,
        Spawn,
        PlayerLevel,
        Quest,
        PlayerName,
        Payment,
        JoinAlliance,
        OpenInboxMessage,
    }
}
