/*
 * Starts a PvP battle. It packs the injected battle parameters into a string-keyed dictionary,
 * picks a random asset setting for PvP, and asks the scene loader to switch to the gameplay scene
 * before confirming the start.
 */
using com.elroria.actionRTS.assetbundle.services.impl;
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.controller.signals.logic;
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.view.signals.vos;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.contexts.main.signals;
using System.Collections.Generic;

namespace com.elroria.actionRTS.contexts.basemanagement.matchmaking.controller.commands.logic
{
    public class StartPvpBattleCommand : strange.extensions.command.impl.Command
    {
        [Inject]
        public StartPvpBattleVO Params { get; set; }

        [Inject]
        public StartPvpBattleConfirmSignal StartPvpBattleConfirmSignal { get; set; }

        [Inject]
        public LoadSceneSignal LoadSceneSignal { get; set; }

        [Inject]
        public IGameEntityService GameEntityService { get; set; }

        public override void Execute()
        {
            // Values are stored as object, so any reader of these keys must cast them back to
            // their original types, e.g. BattleType for BATTLE_TYPE.
            var startParams = new Dictionary<string, object>();
            startParams["MAP_LAYOUT_ID"] = Params.DefenseMapXmlId;
            startParams["BATTLE_TYPE"] = BattleType.Pvp;
            startParams["BUILDING_MAPPINGS"] = Params.BuildingMappings;
            startParams["ALLOWED_UNIT_AMOUNT"] = Params.AllowedUnitAmount;
            AssetSettingService.Instance.AssignRandomSettingForPvP();

            LoadSceneSignal.Dispatch(SceneEnum.Gameplay, startParams, false);
            // The confirmation carries no payload and is dispatched right after the load request.
            StartPvpBattleConfirmSignal.Dispatch();
        }
    }
}
