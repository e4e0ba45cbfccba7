/*
 * Result of asking which tiles can take a storage item identified by BalancingId. It holds a
 * status, an error kind and the keys of the available tiles.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.model;

namespace com.elroria.actionRTS.contexts.defense.vos
{
    public class GetAvailableSlotsForStorageConfirmVO
    {
        public enum ErrorType
        {
            None,
            InvalidItemId
        }

        public CommandStatusEnum Status;
        public ErrorType Error;
        public int BalancingId;
        public List<ServerEntityKey> AvailableTiles;
    }
}
