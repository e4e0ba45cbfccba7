/*
 * Consume triggers for consumables: Shooting 0, BeingHit 1, BattleEnd 2.
 */
using System;

namespace com.elroria.actionRTS.balancing.gen.enums
{
    [Serializable]
    public enum ConsumableConsumeType
    {
        Shooting,
        BeingHit,
        BattleEnd,
    }
}
