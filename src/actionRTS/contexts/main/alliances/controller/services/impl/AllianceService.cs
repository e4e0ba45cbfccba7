/*
 * Keeps the local player's alliance state in one AllianceModel and answers rank and permission
 * questions from balancing data. Rank definitions are loaded once from BalancingModel and sorted
 * by their Rank value. GetHigherRank, GetLowerRank and SortMembers all work on positions in that
 * order. UpdateAllianceInformation and SetPlayerRank create the model when needed, store the rank
 * and recompute the permission flags. RemoveAllianceData drops the model. GetPlayerRank also
 * creates an empty model, after which IsThereAnyAlliance reports true.
 */
using System.Collections.Generic;
using System.Linq;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.contexts.main.alliances.controller.enums;
using com.elroria.actionRTS.contexts.main.alliances.model.impl;
using com.elroria.actionRTS.contexts.main.alliances.vos;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.gameEntity.model;
using Gen.Com.Elroria.Warlands.Protocol.Data;

namespace com.elroria.actionRTS.contexts.main.alliances.controller.services.impl
{
    public class AllianceService : IAllianceService
    {
        /// <summary>
        /// The prefix is joined with the rank's Rank number, not its Id. For example, Rank 1 gives
        /// "alliance_basic_memberRank_1".
        /// </summary>
        private const string RankTextIdPrefix = "alliance_basic_memberRank_";

        [Inject]
        public BalancingModel BalancingModel { get; set; }

        [Inject]
        public IGameEntityService GameEntityService { get; set; }

        [Inject]
        public IStaticDataService StaticDataService { get; set; }

        /// <summary>
        /// Reads allianceModel without a null check, so callers need IsThereAnyAlliance to be true
        /// first.
        /// </summary>
        public int AllianceId
        {
            get { return allianceModel.Id; }
        }

        /// <summary>
        /// Reads 0 and ignores writes while there is no alliance model.
        /// </summary>
        public int AllianceMemberCount
        {
            get { return allianceModel != null ? allianceModel.MemberCount : 0; }
            set
            {
                if (allianceModel != null)
                {
                    allianceModel.MemberCount = value;
                }
            }
        }

        private AllianceModel allianceModel;

        private List<IAlliancerankItemNodeVO> cachedRanks;
        /// <summary>
        /// Loaded and sorted on first access, then reused. Later changes in BalancingModel are not
        /// picked up. After sorting by Rank ascending, index 0 holds the smallest Rank value.
        /// </summary>
        private List<IAlliancerankItemNodeVO> Ranks
        {
            get
            {
                if (cachedRanks == null)
                {
                    cachedRanks = BalancingModel.GetItemsByIdMask<IAlliancerankItemNodeVO>(100000036);
                    cachedRanks.Sort((rankA, rankB) => rankA.Rank - rankB.Rank);
                }
                return cachedRanks;
            }
        }

        /// <summary>
        /// Only refreshes the entity when a model exists. That entity is the source of
        /// MaxNumberOfMembers.
        /// </summary>
        public void AssignAllianceEntity(DataEntityUpdateNetwork updateData)
        {
            if (allianceModel != null)
            {
                allianceModel.AllianceEntity = GameEntityService.GetAlliance();
            }
        }

        public int GetAllianceFoundingCost()
        {
            return StaticDataService.GetIntConstant(101007001, 0);
        }

        /// <summary>
        /// Returns null when there is no alliance. MaxMemberCount is 0 until AssignAllianceEntity
        /// has set an entity.
        /// </summary>
        public void GetAllianceInformation(out AllianceEntryVO allianceInfo)
        {
            if (allianceModel == null)
            {
                allianceInfo = null;
            }
            else
            {
                allianceInfo = new AllianceEntryVO
                {
                    Id = allianceModel.Id,
                    Name = allianceModel.Name,
                    Description = allianceModel.Description,
                    CurrentMemberCount = allianceModel.MemberCount,
                    MaxMemberCount = allianceModel.MaxNumberOfMembers,
                };
            }
        }

        /// <summary>
        /// In the sorted list, "higher" is the previous entry. With entries A(Rank 1), B(Rank 2),
        /// C(Rank 3), GetHigherRank(B.Id) returns A.Id. It returns 0 for the first entry or an
        /// unknown id, where FindIndex gives -1.
        /// </summary>
        public int GetHigherRank(int rankId)
        {
            int index = Ranks.FindIndex((IAlliancerankItemNodeVO rank) => rank.Id == rankId);
            if (index <= 0) return 0;
            return Ranks[index - 1].Id;
        }

        /// <summary>
        /// Returns the next entry's Id. It returns 0 for the last entry or an unknown id.
        /// </summary>
        public int GetLowerRank(int rankId)
        {
            int index = Ranks.FindIndex((IAlliancerankItemNodeVO rank) => rank.Id == rankId);
            if (index < 0 || index >= Ranks.Count - 1) return 0;
            return Ranks[index + 1].Id;
        }

        /// <summary>
        /// Comparison for List.Sort: lower list position first, then higher Level first. A member
        /// whose rank is unknown gets index -1 and sorts before every known rank.
        /// </summary>
        public int SortMembers(AllianceMemberVO member1, AllianceMemberVO member2)
        {
            int rankId1 = Ranks.FindIndex((IAlliancerankItemNodeVO rank) => rank.Id == member1.Rank);
            int rankId2 = Ranks.FindIndex((IAlliancerankItemNodeVO rank) =>  rank.Id == member2.Rank);
            if (rankId1 > rankId2) return 1;
            if (rankId1 < rankId2) return -1;

            if (member1.Level > member2.Level) return -1;
            if (member1.Level < member2.Level) return 1;

            // All factors are equal
            return 0;
        }

        public AllianceMemberPermission GetPlayerPermissions()
        {
            // Returns None when there is no alliance.
            return allianceModel != null ? allianceModel.Permissions : AllianceMemberPermission.None;
        }

        /// <summary>
        /// Returns an empty string for an unknown rank id. CreateChatMessage relies on this to
        /// leave SenderInfo blank.
        /// </summary>
        public string GetRankTextId(int rankId)
        {
            var rank = GetRank(rankId);
            return rank != null ? RankTextIdPrefix + rank.Rank : string.Empty;
        }

        public int GetRequiredPlayerLevel()
        {
            return StaticDataService.GetIntConstant(101007002, 0);
        }

        public bool IsThereAnyAlliance()
        {
            return allianceModel != null;
        }

        public void RemoveAllianceData()
        {
            allianceModel = null;
        }

        public void SetAllianceDescription(string newDescription)
        {
            if (allianceModel == null) return;
            allianceModel.Description = newDescription;
        }

        /// <summary>
        /// Computes flags without touching the model. UseChat and Leave are always granted, even
        /// for an unknown rank id. Only the first rank with a matching Id is read, and right ids
        /// not listed in the switch add nothing.
        /// </summary>
        public AllianceMemberPermission SetPlayersPermissions(int rankId)
        {
            var permission = AllianceMemberPermission.UseChat | AllianceMemberPermission.Leave;
            for (int i = 0; i < Ranks.Count; i++)
            {
                var rank = Ranks[i];
                if (rank.Id != rankId) continue;

                for (int j = 0; j < rank.Rights.Count; j++)
                {
                    var right = rank.Rights[j];
                    switch (right.XmlId)
                    {
                        case 137000002:
                            permission |= AllianceMemberPermission.KickMember;
                            // KickOfficer is added only for the single rank id tested here, and
                            // only when that rank also holds this right.
                            if (rank.Id == 136000001) permission |= AllianceMemberPermission.KickOfficer;
                            break;
                        case 137000001:
                            permission |= AllianceMemberPermission.DemoteOfficerToMember;
                            permission |= AllianceMemberPermission.PromoteMemberToOfficer;
                            permission |= AllianceMemberPermission.PromoteOfficerToLeader;
                            break;
                        case 137000004:
                            permission |= AllianceMemberPermission.ChangePublicDescription;
                            break;
                        case 137000003:
                            permission |= AllianceMemberPermission.ChangeAnnouncement;
                            break;
                    }
                }
                break;
            }
            return permission;
        }

        public int GetPlayerRank()
        {
            // Creates an empty model, so after this call IsThereAnyAlliance returns true.
            if (allianceModel == null) allianceModel = new AllianceModel();
            return allianceModel.Rank;
        }

        public void SetPlayerRank(int rank)
        {
            // Permissions are recomputed on every rank change, keeping them in step with Rank.
            if (allianceModel == null) allianceModel = new AllianceModel();

            allianceModel.Rank = rank;
            allianceModel.Permissions = SetPlayersPermissions(allianceModel.Rank);
        }

        public void UpdateAllianceInformation(int id, string name, string description, int memberRank)
        {
            // Overwrites id, name, description, rank and permissions. MemberCount and
            // AllianceEntity keep their current values.
            if (allianceModel == null) allianceModel = new AllianceModel();

            allianceModel.Id = id;
            allianceModel.Name = name;
            allianceModel.Description = description;
            allianceModel.Rank = memberRank;
            allianceModel.Permissions = SetPlayersPermissions(allianceModel.Rank);
        }

        /// <summary>
        /// Returns null when no rank has this Id.
        /// </summary>
        private IAlliancerankItemNodeVO GetRank(int rankId)
        {
            return Ranks.FirstOrDefault(rank => rank.Id == rankId);
        }
    }
}
