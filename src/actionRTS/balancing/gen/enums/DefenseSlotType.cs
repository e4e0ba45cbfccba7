/*
 * Defense slot kinds: GateSlot 0, TowerSlot 1, OtherSlot 2, RatingObjectSlot 3, BlockerSlot 4.
 */
using System;

namespace com.elroria.actionRTS.balancing.gen.enums
{
    [Serializable]
    public enum DefenseSlotType
    {
        GateSlot,
        TowerSlot,
        OtherSlot,
        RatingObjectSlot,
        BlockerSlot,
    }
}
