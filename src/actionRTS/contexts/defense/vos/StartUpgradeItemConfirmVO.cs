/*
 * Result of starting an item upgrade. It holds a status, an error kind, the costs, an IsInstant
 * flag, the upgrading item, the map model and the storage list. The error kinds cover game rules,
 * such as an unsaved layout or too little hard currency, as well as connection failures such as
 * timeouts and disconnects.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.model.defense;
using com.elroria.actionRTS.contexts.main.vos;

namespace com.elroria.actionRTS.contexts.defense.vos
{
    public class StartUpgradeItemConfirmVO
    {
        public enum ErrorType
        {
            None,
            InvalidBuilding,
            LayoutNotSaved,
            UpgradingInProgress,
            NotEnoughHardCurrency,
            NotEnoughResources,
            NoServerResponse,
            Disconnected,
            Timeout,
            InternalError,
            InvalidDefenseBase,
            ServerError
        }

        public CommandStatusEnum Status;
        public ErrorType Error;
        public List<CostInfoPropertiesVO> Costs { get; set; }
        public bool IsInstant { get; set; }
        public IVisualComponent UpgradingItem;
        public IMapModel MapModel { get; set; }
        public List<IDefenseStorageItemModel> StorageItems { get; set; }
    }
}
