/*
 * Plain data holder describing a target by type, numeric ID, ServerEntityKey and name. Nothing
 * here checks which fields are filled.
 */
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.navigation.enums;

namespace com.elroria.actionRTS.navigation.model.param
{
    public class NavigationActionTargetObject
    {
        public NavigationActionTargetObjectType Type { get; set; }
        public int ID { get; set; }
        public ServerEntityKey ModelUniqueId { get; set; }
        public string Name { get; set; }
    }
}
