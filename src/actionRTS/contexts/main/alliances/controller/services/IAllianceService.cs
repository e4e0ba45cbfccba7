/*
 * Alliance contract for the player: alliance id and member count, the player's rank and permission
 * flags, name and description updates, higher and lower rank steps and rank text ids, founding
 * cost and required level, and applying a network entity update.
 */
using com.elroria.actionRTS.contexts.main.alliances.controller.enums;
using com.elroria.actionRTS.contexts.main.alliances.vos;
using Gen.Com.Elroria.Warlands.Protocol.Data;

namespace com.elroria.actionRTS.contexts.main.alliances.controller.services {
    public interface IAllianceService {
        int AllianceId { get; }
        int AllianceMemberCount { get; set; }
        int GetAllianceFoundingCost();
        /// <summary>
        /// Fills the caller's AllianceEntryVO through an out parameter instead of returning it.
        /// </summary>
        void GetAllianceInformation(out AllianceEntryVO allianceInfo);
        int GetHigherRank(int rankId);
        int GetLowerRank(int rankId);
        /// <summary>
        /// Has the Comparison&lt;AllianceMemberVO&gt; shape, so it can be passed to List.Sort to
        /// order members.
        /// </summary>
        int SortMembers(AllianceMemberVO member1, AllianceMemberVO member2);
        int GetPlayerRank();
        void SetPlayerRank(int rank);
        AllianceMemberPermission GetPlayerPermissions();
        string GetRankTextId(int rankId);
        int GetRequiredPlayerLevel();
        bool IsThereAnyAlliance();
        void RemoveAllianceData();
        void SetAllianceDescription(string newDescription);
        AllianceMemberPermission SetPlayersPermissions(int rank);
        void UpdateAllianceInformation(int id, string name, string description, int memberRank);
        void AssignAllianceEntity(DataEntityUpdateNetwork updateData);
    }
}
