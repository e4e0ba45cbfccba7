/*
 * Saga map level kinds: Normal 0, Challenge 1, Boss 2.
 */
using System;

namespace com.elroria.actionRTS.balancing.gen.enums
{
    [Serializable]
    public enum SagaMapLevelType
    {
        Normal,
        Challenge,
        Boss,
    }
}
