/*
 * Payload for the update-context-menu signal; like the open payload, it holds one ServerEntityKey.
 */
using UnityEngine;
using com.elroria.actionRTS.contexts.main.model;

namespace com.elroria.actionRTS.contexts.basemanagement.view.signals.ui.vos
{
    public class UpdateBaseBuildingContextMenuVO
    {
        public ServerEntityKey ModelUniqueId { get; set; }
    }
}
