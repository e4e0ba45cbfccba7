/*
 * Buff categories, where Default is 0, so an unset BuffType reads as Default.
 */
using System;

namespace com.elroria.actionRTS.balancing.gen.enums
{
    [Serializable]
    public enum BuffType
    {
        Default,
        Base,
    }
}
