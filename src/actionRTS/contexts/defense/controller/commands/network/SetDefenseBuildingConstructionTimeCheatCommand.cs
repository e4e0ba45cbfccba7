/*
 * Sends the defenseBuildingConstructionTime cheat with RemainingDuration as an extra parameter
 * and, once the server accepts it, requests the player's defense info again.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.cheats.controller.commands.network.@base;
using com.elroria.actionRTS.contexts.main.controller.signals;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses;

namespace com.elroria.actionRTS.contexts.defense.controller.commands.network {
  public class SetDefenseBuildingConstructionTimeCheatCommand : CheatCommand {
    protected override string CheatName { get { return "defenseBuildingConstructionTime"; } }

    [Inject]
    public GetPlayerDefenseInfoSignal GetPlayerDefenseInfoSignal { get; set; }

    [Inject]
    public int RemainingDuration { get; set; }

    protected override void AddParams(List<string> cheatParams) {
      base.AddParams(cheatParams);
      // The duration is appended after the base parameters as its ToString text, so 90 is sent as
      // "90".
      cheatParams.Add(RemainingDuration.ToString());
    }

    protected override void OnSuccessfulResponse(ResponseCheatNetwork message) {
      base.OnSuccessfulResponse(message);
      // The base handling runs first, and then GetPlayerDefenseInfoSignal is dispatched so the
      // defense info is fetched again after the change.
      GetPlayerDefenseInfoSignal.Dispatch();
    }
  }
}
