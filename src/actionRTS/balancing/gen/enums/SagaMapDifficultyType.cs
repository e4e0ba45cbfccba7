/*
 * Saga map difficulties, where Normal is 0 and the default and Hard is 1.
 */
using System;

namespace com.elroria.actionRTS.balancing.gen.enums
{
    [Serializable]
    public enum SagaMapDifficultyType
    {
        Normal,
        Hard,
    }
}
