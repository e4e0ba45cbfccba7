/*
 * Event kinds, where Primeday is 0 and the default and PointEvent is 1.
 */
using System;

namespace com.elroria.actionRTS.balancing.gen.enums
{
    [Serializable]
    public enum EventType
    {
        Primeday,
        PointEvent,
    }
}
