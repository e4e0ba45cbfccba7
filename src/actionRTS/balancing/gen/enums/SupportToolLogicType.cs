/*
 * Support tool behaviours: AirStrike 0, StealthReveal 1, UnitRepair 2.
 */
using System;

namespace com.elroria.actionRTS.balancing.gen.enums
{
    [Serializable]
    public enum SupportToolLogicType
    {
        AirStrike,
        StealthReveal,
        UnitRepair,
    }
}
