/*
 * Context definition states: Normal 0, Construction 1, Upgrade 2, MaxLevel 3.
 */
using System;

namespace com.elroria.actionRTS.balancing.gen.enums
{
    [Serializable]
    public enum ContextDefinitionItemState
    {
        Normal,
        Construction,
        Upgrade,
        MaxLevel,
    }
}
