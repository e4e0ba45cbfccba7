/*
 * Building categories, where None comes last at 4, so a default value means Base.
 */
using System;

namespace com.elroria.actionRTS.balancing.gen.enums
{
    [Serializable]
    public enum BuildingType
    {
        Base,
        Land,
        Air,
        Both,
        None,
    }
}
