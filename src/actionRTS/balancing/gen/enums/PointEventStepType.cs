/*
 * Point event step kinds, where Threshold is 0 and the default and Top is 1.
 */
using System;

namespace com.elroria.actionRTS.balancing.gen.enums
{
    [Serializable]
    public enum PointEventStepType
    {
        Threshold,
        Top,
    }
}
