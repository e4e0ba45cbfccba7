/*
 * Defense kinds: Gate 0, Tower 1, Mine 2, Barrier 3, RatingObject 4.
 */
using System;

namespace com.elroria.actionRTS.balancing.gen.enums
{
    [Serializable]
    public enum DefenseType
    {
        Gate,
        Tower,
        Mine,
        Barrier,
        RatingObject,
    }
}
