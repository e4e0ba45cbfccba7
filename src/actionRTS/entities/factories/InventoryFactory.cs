/*
 * Registers inventory definitions, each keyed by the server entity type whose enum matches the
 * definition's name.
 */
using com.elroria.actionRTS.balancing.gen;
using com.elroria.gameEntity.entities.factories;
using com.elroria.gameEntity.vos.balancing.entities;
using com.elroria.ggLog;
using UnityEngine;

namespace com.elroria.actionRTS.entities.factories
{
    public class InventoryFactory : AInventoryFactory
    {
        public override void AddInventoryDefinition(IInventoryVO inventory)
        {
            // A name with no matching server type is logged in upper case and skipped. A name that
            // matches replaces any earlier definition for the same type.
            if (!GameEntityTypeHelper.TryGetServerEnum(inventory.Name, out var serverType))
            {
                GGLog.Log(LogType.Warning, "Unknown entity type \"" + inventory.Name.ToUpper() +
                                           "\" in inventory definition inventories.xml!", LogMessageType.Balancing);
                return;
            }

            inventories[(int) serverType] = inventory;
        }
    }
}
