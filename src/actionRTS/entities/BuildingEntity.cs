/*
 * Wraps a building's game entity and answers questions about it by looking up balancing data.
 * BuildingLevelId selects the current level entry, which leads on to the building entry and its
 * size. NextBuildingLevelId selects the level entry that gives the upgrade time and the required
 * player level. Both ids are set from outside, so every derived property reflects the ids at the
 * moment it is read. Lookups that yield null fall back to fixed defaults instead of throwing.
 */
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.gameEntity;
using com.elroria.gameEntity.model;

namespace com.elroria.actionRTS.entities
{
    public class BuildingEntity : AGameEntity
    {
        protected readonly BalancingModel BalancingModel;

        public BuildingEntity(IGameEntityToken gameEntityToken, BalancingModel balancingModel) : base(gameEntityToken)
        {
            BalancingModel = balancingModel;
        }

        public int BuildingId
        {
            get
            {
                IBuildinglevelItemNodeVO v = BalancingModel.GetItemVO<IBuildinglevelItemNodeVO>(BuildingLevelId);
                if (v != null)
                {
                    return v.BuildingId;
                }
                // -1 marks a level id that has no balancing entry.
                return -1;
            }
        }

        public int BuildingLevel
        {
            get
            {
                IBuildinglevelItemNodeVO v = BalancingModel.GetItemVO<IBuildinglevelItemNodeVO>(BuildingLevelId);
                if (v != null)
                    return v.Level;
                return -1;
            }
        }

        public int BuildingLevelId { get; set; }

        public GridSize BuildingSize
        {
            get
            {
                IBuildingItemNodeVO score = BalancingModel.GetItemVO<IBuildingItemNodeVO>(BuildingId);
                // Goes through BuildingId, so a missing level entry makes it look up -1; if that
                // also yields null, the size falls back to 1 by 1.
                return score != null ? new GridSize(score.Rows, score.Columns) : new GridSize(1, 1);
            }
        }

        public PlayerBaseConstructionState ConstructionState { get; set; }

        public float ConstructionTime
        {
            get
            {
                IBuildinglevelItemNodeVO v = NextBuildingLevelNode;
                return v != null ? v.BuildingTime : 0;
            }
        }

        public float FinishingTimeInFuture { get; set; }

        public bool IsMaxLevel
        {
            get
            {
                // A missing level entry counts as max level.
                IBuildinglevelItemNodeVO v = BuildingLevelNode;
                return v == null || v.IsMaxLevel;
            }
        }

        public string Name
        {
            get
            {
                IBuildinglevelItemNodeVO v = BuildingLevelNode;
                return v != null ? v.Name : null;
            }
        }

        public int NextBuildingLevelId { get; set; }

        public int RequiredPlayerLevelToUpgrade
        {
            get
            {
                // Returns 0 both when there is no next level and when the required player level
                // entry is missing, so a 0 does not tell the two cases apart.
                IBuildinglevelItemNodeVO v = NextBuildingLevelNode;
                if (v == null)
                {
                    return 0;
                }
                IPlayerlevelItemNodeVO score = BalancingModel.GetItemVO<IPlayerlevelItemNodeVO>(v.RequiredPlayerLevelId);
                return score != null ? score.Level : 0;
            }
        }

        public int SlotId { get; set; }

        public UnitEntity Unit { get; set; }

        private IBuildinglevelItemNodeVO BuildingLevelNode
        {
            get
            {
                return BalancingModel.GetItemVO<IBuildinglevelItemNodeVO>(BuildingLevelId);
            }
        }

        private IBuildinglevelItemNodeVO NextBuildingLevelNode
        {
            get
            {
                IBuildinglevelItemNodeVO v;
                // 0 means no next level is set; the lookup is skipped and null is returned.
                if (NextBuildingLevelId != 0)
                {
                    IBuildinglevelItemNodeVO vo = BalancingModel.GetItemVO<IBuildinglevelItemNodeVO>(NextBuildingLevelId);
                    v = vo;
                }
                else
                {
                    v = null;
                }
                return v;
            }
        }
    }
}
