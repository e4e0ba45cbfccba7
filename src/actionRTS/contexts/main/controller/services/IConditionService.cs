/*
 * Builds a localizable objective description from a format string, a condition type, a name, a
 * target id and a 64-bit value, and returns it as a TextLocalizeVO.
 */
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.entities;
using com.elroria.actionRTS.localization.vos;
using com.elroria.gameEntity.model.enums;

namespace com.elroria.actionRTS.contexts.main.controller.services {
    public interface IConditionService {
        TextLocalizeVO GetObjectiveDescription(string descriptionFormat, ConditionType conditionType, string name, int targetId, long value);
    }
}
