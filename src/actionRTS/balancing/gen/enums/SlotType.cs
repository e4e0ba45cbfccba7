/*
 * Slot kinds from Defense 0 to Unit 6, with separate entries for resource storage and resource
 * production.
 */
using System;

namespace com.elroria.actionRTS.balancing.gen.enums
{
    [Serializable]
    public enum SlotType
    {
        Defense,
        Headquarter,
        Gate,
        Miscellaneous,
        ResourceStorage,
        ResourceProduction,
        Unit,
    }
}
