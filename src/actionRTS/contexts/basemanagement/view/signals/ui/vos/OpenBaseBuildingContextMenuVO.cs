/*
 * Payload for the open-context-menu signal, holding only the ServerEntityKey of the model
 * concerned.
 */
using UnityEngine;
using com.elroria.actionRTS.contexts.main.model;

namespace com.elroria.actionRTS.contexts.basemanagement.view.signals.ui.vos
{
    public class OpenBaseBuildingContextMenuVO
    {
        public ServerEntityKey ModelUniqueId { get; set; }
    }
}
