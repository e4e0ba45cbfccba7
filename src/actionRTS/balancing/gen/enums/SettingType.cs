/*
 * Map settings: Alpine 0, Winter 1, Canyon 2, which is not alphabetical, unlike the setting asset
 * bundles.
 */
using System;

namespace com.elroria.actionRTS.balancing.gen.enums
{
    [Serializable]
    public enum SettingType
    {
        Alpine,
        Winter,
        Canyon,
    }
}
