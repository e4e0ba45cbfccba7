/*
 * Declares show-me navigation: for a condition type and target id, it reports whether navigation
 * exists and generates the navigation action list.
 */
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.navigation.model.param;
using System.Collections.Generic;

namespace com.elroria.actionRTS.contexts.main.controller.services {
    public interface IShowMeService {
        List<NavigationActionModel> GenerateNavigationActions(ConditionType conditionType, int targetId);
        bool HasShowMe(ConditionType conditionType, int targetId);
    }
}
