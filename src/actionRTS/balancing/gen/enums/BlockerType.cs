/*
 * Blocker kinds with implicit values: Rock 0, Container 1, DragonsTeeth 2.
 */
using System;

namespace com.elroria.actionRTS.balancing.gen.enums
{
    [Serializable]
    public enum BlockerType
    {
        Rock,
        Container,
        DragonsTeeth,
    }
}
