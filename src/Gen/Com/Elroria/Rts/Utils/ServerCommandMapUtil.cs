/*
 * Turns a numeric server command code and its raw payload bytes into the matching typed response
 * message. The single static method compares the code against a fixed set of integers. On the
 * first match, it wraps the byte array in a MemoryStream, passes it to that message type's static
 * Deserialize, and returns the result through the shared IProtoBuf type. Codes with no entry fall
 * through to a null result, so callers must check for null before using or casting the message.
 * The class holds no state, so calls are independent and can be made in any order.
 */
using SilentOrbit.ProtocolBuffers;
using System.IO;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses.Unit;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses.Base;
using Gen.Com.Elroria.Rts.Commands.Response.Unit;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses.Quest;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses.Player;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses.Defense;
using Gen.Com.Elroria.Rts.Commands.Responses.Mailbox;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses.Highscore;
using Gen.Com.Elroria.Rts.Commands.Responses.Ingameevents;
using Gen.Com.Elroria.Rts.Commands.Responses.Ingameevents.Primeday;
using Gen.Com.Elroria.Rts.Commands.Responses.Ingameevents.Pointevent;
using Gen.Com.Elroria.Rts.Commands.Response.Alliance;
using Gen.Com.Elroria.Rts.Commands.Response.Time;
using Gen.Com.Elroria.Rts.Commands.Responses.Ingame;

namespace Gen.Com.Elroria.Rts.Utils
{
	/// <summary>
	/// Holds only the dispatch method and no fields, so nothing is cached between calls and each
	/// successful match builds a new stream over the given buffer.
	/// </summary>
	public static class ServerCommandMapUtil
	{
		/// <summary>
		/// The concrete type of the returned IProtoBuf depends on serverCmd, and callers cast it to
		/// the type they expect for that code. For example, serverCmd 2 yields the result of
		/// ResponseLoginNetwork.Deserialize over the whole buffer, while serverCmd 7 matches no
		/// branch and yields null. A null buffer makes the MemoryStream constructor throw
		/// ArgumentNullException, but only when the code matches, because unmatched codes return
		/// before any stream is built.
		/// </summary>
		public static IProtoBuf DeserializeByServerCommand (int serverCmd, byte[] buffer)
		{
			// Each code is tested once and every branch returns, so the order of these checks does
			// not change the result. A new mapping can go anywhere, as long as its code is not
			// already used; a duplicate placed later would never be reached.
			if (serverCmd == 1) {
				// The stream covers the whole array from position zero, so every byte the caller
				// passes is offered to this message's Deserialize as its body.
				return ResponseRegistrationNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 2) {
				return ResponseLoginNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 3) {
				return ResponseExecutePveBattleNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 4) {
				return ResponsePlayerInfoNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 5) {
				return ResponseUnitsInfoNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 6) {
				return ResponseEntityUpdatesNetwork.Deserialize (new MemoryStream (buffer));
			}
			// Code 7 has no branch and falls through to the final null. The same holds for 11, 16,
			// 20 and 22 further down.
			if (serverCmd == 8) {
				return ResponseCheatNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 9) {
				return ResponseLoginErrorNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 10) {
				return ResponseSagaMapInfoNetwork.Deserialize (new MemoryStream (buffer));
			}
			// Code 11 is skipped between this check and the previous one, so a buffer sent with 11
			// is never decoded here.
			if (serverCmd == 12) {
				return ResponseUnlockSlotNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 13) {
				return ResponsePlayerBaseInfoNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 14) {
				return ResponseStartRepairUnitNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 15) {
				return ResponseFinishRepairUnitNetwork.Deserialize (new MemoryStream (buffer));
			}
			// Code 16 is skipped here, so it also ends in the null return.
			if (serverCmd == 17) {
				return ResponseRepairAllUnitsNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 18) {
				return ResponseStartBuildingConstructionNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 19) {
				return ResponseFinishBuildingConstructionNetwork.Deserialize (new MemoryStream (buffer));
			}
			// Code 20 is skipped between the construction and upgrade checks.
			if (serverCmd == 21) {
				return ResponseStartBuildingUpgradeNetwork.Deserialize (new MemoryStream (buffer));
			}
			// Code 22 is the last gap. From 23 up to 85, every integer has its own entry.
			if (serverCmd == 23) {
				return ResponseCollectResourcesNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 24) {
				return ResponsePaymentNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 25) {
				return ResponsePlayerLevelUpNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 26) {
				return ResponseQuestsInfoNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 27) {
				return ResponseQuestUpdateNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 28) {
				return ResponseQuestCollectRewardsNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 29) {
				return ResponseSetPlayerNameNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 30) {
				return ResponseHighscoreInfoNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 31) {
				return ResponseVersionCheckNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 32) {
				return ResponseBuyMissingResourcesNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 33) {
				return ResponseMailboxInfoNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 34) {
				return ResponseMailboxUpdateNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 35) {
				return ResponseDeleteMessagesNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 36) {
				return ResponseBattleLogReadNetwork.Deserialize (new MemoryStream (buffer));
			}
			// Command numbers here do not follow the using-directive groups. For example, 37
			// decodes a prime-time message next to mailbox and defense codes, so the type must be
			// looked up by number and not by neighbouring feature.
			if (serverCmd == 37) {
				return ResponsePrimeTimeNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 38) {
				return ResponseDefenseSaveMappingNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 39) {
				return ResponseNewDefenseBuildingsNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 40) {
				return ResponseStartDefenseBuildingUpgradeNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 41) {
				return ResponseFinishDefenseBuildingUpgradeNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 42) {
				return ResponseFindPvpOpponentNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 43) {
				return ResponsePvpBattleInfoNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 44) {
				return ResponseDefenseBaseInfoNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 45) {
				return ResponseStartPvpBattleNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 46) {
				return ResponseHighscoreOwnPlayerInfoNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 47) {
				return ResponseCancelFindPvpOpponentNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 48) {
				return ResponseExecutePvpBattleNetwork.Deserialize (new MemoryStream (buffer));
			}
			// From 49 on, event, item, reward and retention-chest messages alternate. Each number
			// still maps to exactly one type.
			if (serverCmd == 49) {
				return ResponseBasicIngameEventNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 50) {
				return ResponsePrimeDayNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 51) {
				return ResponseItemStorageInfoNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 52) {
				return ResponseApplyItemToUnitNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 53) {
				return ResponsePrimeDayRewardNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 54) {
				return ResponsePvpRetentionChestInfoNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 55) {
				return ResponsePvpRetentionChestCollectNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 56) {
				return ResponseGenericRewardNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 57) {
				return ResponsePointEventStartNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 58) {
				return ResponseUpdatePointEventNetwork.Deserialize (new MemoryStream (buffer));
			}
			// Codes 59 to 70 and 72 to 74 map to alliance types, with 71 in between decoding the
			// server time message.
			if (serverCmd == 59) {
				return ResponseAllianceInfoNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 60) {
				return ResponseCreateAllianceNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 61) {
				return ResponseRecommendedAlliancesNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 62) {
				return ResponseJoinAllianceNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 63) {
				return ResponseLeaveAllianceNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 64) {
				return ResponseKickMemberNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 65) {
				return ResponseChangeMemberRankNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 66) {
				return ResponseAlliancePublicInfoNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 67) {
				return ResponseAllianceMemberListNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 68) {
				return ResponseChangeExternalAllianceDescriptionNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 69) {
				return ResponseChangeInternalAllianceDescriptionNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 70) {
				return ResponseAllianceChatEventNetwork.Deserialize (new MemoryStream (buffer));
			}
			// Code 71 sits inside the alliance block, so a range check such as 59 to 74 cannot be
			// used to treat every code in it as an alliance message.
			if (serverCmd == 71) {
				return ResponseServerTimeNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 72) {
				return ResponsePostInAllianceChatNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 73) {
				return ResponseAllianceMemberEventNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 74) {
				return ResponseAllianceInternalInfoNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 75) {
				return ResponseBuyPackageNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 76) {
				return ResponseDeleteItemNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 77) {
				return ResponseSetUnitConsumableNetwork.Deserialize (new MemoryStream (buffer));
			}
			// Codes 78 and 79 both decode sync-related messages, but as different types, so the
			// caller's cast must match the exact code received.
			if (serverCmd == 78) {
				return ResponseSyncFinishedNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 79) {
				return ResponseFirstSyncDefenseBaseInfoNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 80) {
				return ResponseAllianceSearchByNameNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 81) {
				return ResponseHighscoreAllianceInfoNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 82) {
				return ResponseDemolishBuildingNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 83) {
				return ResponseSavePvpBattleReplayNetwork.Deserialize (new MemoryStream (buffer));
			}
			if (serverCmd == 84) {
				return ResponseGetBattleReplayNetwork.Deserialize (new MemoryStream (buffer));
			}
			// 85 is the highest mapped code. Any larger value, and any zero or negative value,
			// passes every check and reaches the null return below.
			if (serverCmd == 85) {
				return ResponseGetOldPvpOpponentNetwork.Deserialize (new MemoryStream (buffer));
			}
			// Returning null instead of throwing leaves unknown or unmapped codes to the caller,
			// who can tell them apart from a decoded message only by this null. The buffer is left
			// unread in that case.
			return null;
		}
	}
}
