/*
 * Button kinds for the context menu, with implicit values from Info 0 to Research 13, and three
 * separate skip kinds.
 */
using System;

namespace com.elroria.actionRTS.balancing.gen.enums
{
    [Serializable]
    public enum ContextMenuButtonType
    {
        Info,
        Upgrade,
        Skip,
        FreeSkip,
        TimeSkip,
        Move,
        Demolish,
        Rotate,
        Store,
        CollectResources,
        UnitManagement,
        Alliance,
        SupportTools,
        Research,
    }
}
