/*
 * Cost purposes from Spawn 0 to NewOpponent 7, where UnlockHC is its own entry beside Unlock.
 */
using System;

namespace com.elroria.actionRTS.balancing.gen.enums
{
    [Serializable]
    public enum CostType
    {
        Spawn,
        Repair,
        Build,
        Base,
        Unlock,
        UnlockHC,
        Buy,
        NewOpponent,
    }
}
