/*
 * Title kinds, where PvpPointsTitle is the only member and has the value 0.
 */
using System;

namespace com.elroria.actionRTS.balancing.gen.enums
{
    [Serializable]
    public enum TitleType
    {
        PvpPointsTitle,
    }
}
