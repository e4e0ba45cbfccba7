/*
 * Unit categories: Land 0, Air 1, Both 2, None 3, while BuildingType's same names sit one higher.
 */
using System;

namespace com.elroria.actionRTS.balancing.gen.enums
{
    [Serializable]
    public enum UnitType
    {
        Land,
        Air,
        Both,
        None,
    }
}
