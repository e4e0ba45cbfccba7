/*
 * Aims the cheat at the own player's storage entity instead of the player itself. If either the
 * player or its storage is missing, the token is null, the base ValidateAction fails and no
 * request is built. Parameters follow the base name in a fixed order: lower-cased operation,
 * package item id, then amount.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.cheats.controller.commands.network.@base;
using com.elroria.actionRTS.contexts.main.cheats.view.enums;
using com.elroria.actionRTS.entities;
using com.elroria.gameEntity.model;

namespace com.elroria.actionRTS.contexts.main.cheats.controller.commands.network
{
    /// <summary>
    /// Puts reward packages into the player's storage: "rewardpackage", "add"|"sub"|"set",
    /// package item id, amount.
    /// </summary>
    public class AddRewardPackageCheatCommand : CheatCommand
    {
        [Inject]
        public CheatOperationType Operation { get; set; }

        [Inject]
        public string PackageItemId { get; set; }

        [Inject]
        public int Amount { get; set; }

        protected override string CheatName
        {
            get { return "rewardpackage"; }
        }

        protected override IGameEntityToken TargetEntityToken
        {
            // A null result here means the request is not sent, so a player without storage cannot
            // receive the cheat.
            get
            {
                PlayerEntity player = GameEntityService.GetOwnPlayer();
                return player == null || player.PlayerStorage == null ? null : player.PlayerStorage.GameEntityToken;
            }
        }

        protected override void AddParams(List<string> cheatParams)
        {
            base.AddParams(cheatParams);
            // Order matters to the server: for example, operation Set, package id P and amount 5
            // give ["rewardpackage", "set", "P", "5"].
            cheatParams.Add(Operation.ToString().ToLower());
            cheatParams.Add(PackageItemId);
            cheatParams.Add(Amount.ToString());
        }
    }
}
