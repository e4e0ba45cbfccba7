/*
 * Result of asking where a selected layout item can be moved. It holds a status, an error kind,
 * the item, and the server keys of the tiles it may go to.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.model;

namespace com.elroria.actionRTS.contexts.defense.vos
{
    public class GetAvailableSlotsForMoveItemConfirmVO
    {
        public enum ErrorType
        {
            None,
            ItemNotFoundOnCurrentLayout
        }

        public CommandStatusEnum Status;
        public ErrorType Error;
        public IVisualComponent SelectedItem { get; set; }
        public List<ServerEntityKey> AvailableTiles;
    }
}
