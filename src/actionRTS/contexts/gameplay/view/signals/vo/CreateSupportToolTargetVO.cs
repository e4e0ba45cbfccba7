/*
 * Plain data holder that pairs an int support tool id with a GridIndex through settable
 * properties.
 */
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;

namespace com.elroria.actionRTS.contexts.gameplay.view.signals.vo {
    public class CreateSupportToolTargetVO {
        public int SupportToolId { get; set; }
        public GridIndex GridIndex { get; set; }
    };
}
