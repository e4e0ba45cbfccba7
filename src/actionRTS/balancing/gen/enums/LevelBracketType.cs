/*
 * Level bracket kinds, where All is 0 and the default and Step is 1.
 */
using System;

namespace com.elroria.actionRTS.balancing.gen.enums
{
    [Serializable]
    public enum LevelBracketType
    {
        All,
        Step,
    }
}
