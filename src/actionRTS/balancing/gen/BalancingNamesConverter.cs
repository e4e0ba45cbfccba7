/*
 * Turns fixed keyword strings into enum values, with one static method per enum type. Each method
 * compares the input against a fixed list of literals in order and returns on the first match. The
 * comparison is exact and case-sensitive, so 'Land' or ' land' matches nothing. No method throws:
 * a null or unknown string falls through every test and gets the final return value. In most
 * methods that fallback is also an ordinary member, so it cannot be told apart from a real match.
 * The methods share no state and can be called in any order.
 */
using com.elroria.actionRTS.balancing.gen.enums;

namespace com.elroria.actionRTS.balancing.gen
{
    /// <summary>
    /// Holds only static methods, so callers use the type name directly. An instance made with the
    /// empty constructor adds no behaviour.
    /// </summary>
    public class BalancingNamesConverter
    {
        #region Public Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public BalancingNamesConverter() { }

        #endregion Public Constructors

        #region Public Methods

        /// <summary>
        /// Only the exact string 'default' yields Default. Every other input, including null and
        /// 'Default', yields Base.
        /// </summary>
        public static BuffType GetBuffTypeForString(string value)
        {
            // The string == operator compares content ordinally and returns false for null, so no
            // null check is needed here or in any later method.
            if (value == "default")
            {
                return BuffType.Default;
            }

            return BuffType.Base;
        }

        /// <summary>
        /// Three keywords map to Land, Air and Both. Anything else, such as 'sea' or 'Air', yields
        /// UnitType.None, and since no keyword maps to None, a None result always means the value
        /// was not recognised.
        /// </summary>
        public static UnitType GetUnitTypeForString(string value)
        {
            if (value == "land")
            {
                return UnitType.Land;
            }

            if (value == "air")
            {
                return UnitType.Air;
            }

            if (value == "both")
            {
                return UnitType.Both;
            }

            return UnitType.None;
        }

        /// <summary>
        /// Follows the same pattern as GetUnitTypeForString, plus a 'base' keyword. Here 'land',
        /// 'air' and 'both' map to BuildingType members, and unmatched input yields
        /// BuildingType.None.
        /// </summary>
        public static BuildingType GetBuildingTypeForString(string value)
        {
            if (value == "base")
            {
                return BuildingType.Base;
            }

            if (value == "land")
            {
                return BuildingType.Land;
            }

            if (value == "air")
            {
                return BuildingType.Air;
            }

            if (value == "both")
            {
                return BuildingType.Both;
            }

            return BuildingType.None;
        }

        /// <summary>
        /// Four keywords are tested. RatingObject has no keyword of its own and is returned for
        /// everything else, so a misspelt 'towers' is read as a rating object rather than rejected.
        /// </summary>
        public static DefenseType GetDefenseTypeForString(string value)
        {
            if (value == "gate")
            {
                return DefenseType.Gate;
            }

            if (value == "tower")
            {
                return DefenseType.Tower;
            }

            if (value == "mine")
            {
                return DefenseType.Mine;
            }

            if (value == "barrier")
            {
                return DefenseType.Barrier;
            }

            return DefenseType.RatingObject;
        }

        /// <summary>
        /// Six keywords are checked in order, and Unit is reached only by falling through, so it
        /// covers every unknown or null value. For example, 'resourceStorage' matches at the fifth
        /// test, while 'resourcestorage' fails all six and returns Unit.
        /// </summary>
        public static SlotType GetSlotTypeForString(string value)
        {
            if (value == "defense")
            {
                return SlotType.Defense;
            }

            if (value == "headquarter")
            {
                return SlotType.Headquarter;
            }

            if (value == "gate")
            {
                return SlotType.Gate;
            }

            if (value == "miscellaneous")
            {
                return SlotType.Miscellaneous;
            }

            if (value == "resourceStorage")
            {
                return SlotType.ResourceStorage;
            }

            if (value == "resourceProduction")
            {
                return SlotType.ResourceProduction;
            }

            return SlotType.Unit;
        }

        /// <summary>
        /// These keywords carry a 'Slot' suffix, unlike the defense type keywords: 'gateSlot'
        /// matches, but 'gate' falls through to BlockerSlot.
        /// </summary>
        public static DefenseSlotType GetDefenseSlotTypeForString(string value)
        {
            if (value == "gateSlot")
            {
                return DefenseSlotType.GateSlot;
            }

            if (value == "towerSlot")
            {
                return DefenseSlotType.TowerSlot;
            }

            if (value == "otherSlot")
            {
                return DefenseSlotType.OtherSlot;
            }

            if (value == "ratingObjectSlot")
            {
                return DefenseSlotType.RatingObjectSlot;
            }
            return DefenseSlotType.BlockerSlot;
        }

        /// <summary>
        /// Nine keywords are compared one after another, and Demolish is returned for anything
        /// else. Matching is exact, so 'scaleable' must keep that spelling and 'pvpPoints' its
        /// inner capital P.
        /// </summary>
        public static RewardType GetRewardTypeForString(string value)
        {
            if (value == "default")
            {
                return RewardType.Default;
            }

            if (value == "destruction")
            {
                return RewardType.Destruction;
            }

            if (value == "scaleable")
            {
                return RewardType.Scaleable;
            }

            if (value == "defaultLootbox")
            {
                return RewardType.DefaultLootbox;
            }

            if (value == "firstTimeThreeStarsLootbox")
            {
                return RewardType.FirstTimeThreeStarsLootbox;
            }

            if (value == "newUser")
            {
                return RewardType.NewUser;
            }

            if (value == "unit")
            {
                return RewardType.Unit;
            }

            if (value == "defense")
            {
                return RewardType.Defense;
            }

            if (value == "pvpPoints")
            {
                return RewardType.PvpPoints;
            }

            return RewardType.Demolish;
        }

        /// <summary>
        /// 'unlock' and 'unlockHC' are separate full-string tests, so their order does not matter.
        /// Any string outside the seven keywords returns NewOpponent.
        /// </summary>
        public static CostType GetCostTypeForString(string value)
        {
            if (value == "spawn")
            {
                return CostType.Spawn;
            }

            if (value == "repair")
            {
                return CostType.Repair;
            }

            if (value == "build")
            {
                return CostType.Build;
            }

            if (value == "base")
            {
                return CostType.Base;
            }

            if (value == "unlock")
            {
                return CostType.Unlock;
            }

            if (value == "unlockHC")
            {
                return CostType.UnlockHC;
            }

            if (value == "buy")
            {
                return CostType.Buy;
            }
            return CostType.NewOpponent;
        }

        /// <summary>
        /// Two keywords map to Rock and Container. DragonsTeeth is returned for every other string.
        /// </summary>
        public static BlockerType GetBlockerTypeForString(string value)
        {
            if (value == "rock")
            {
                return BlockerType.Rock;
            }
            if (value == "container")
            {
                return BlockerType.Container;
            }
            return BlockerType.DragonsTeeth;
        }

        /// <summary>
        /// Recognises 'normal' and 'challenge'. Boss covers everything else.
        /// </summary>
        public static SagaMapLevelType GetSagaMapLevelTypeForString(string value)
        {
            if (value == "normal")
            {
                return SagaMapLevelType.Normal;
            }

            if (value == "challenge")
            {
                return SagaMapLevelType.Challenge;
            }

            return SagaMapLevelType.Boss;
        }

        /// <summary>
        /// A two-way choice: only 'normal' gives Normal, and any other value, including 'hard',
        /// 'Normal' or null, gives Hard.
        /// </summary>
        public static SagaMapDifficultyType GetSagaMapDifficultyTypeForString(string value)
        {
            if (value == "normal")
            {
                return SagaMapDifficultyType.Normal;
            }

            return SagaMapDifficultyType.Hard;
        }

        /// <summary>
        /// 'none' is an explicit keyword returning ConsumableSlotType.None, while unknown strings
        /// go to DefenseBooster. A None result therefore means the input was 'none', not that
        /// matching failed.
        /// </summary>
        public static ConsumableSlotType GetConsumableSlotTypeForString(string value)
        {
            if (value == "none")
            {
                return ConsumableSlotType.None;
            }

            if (value == "unitCombat")
            {
                return ConsumableSlotType.UnitCombat;
            }

            if (value == "unitBooster")
            {
                return ConsumableSlotType.UnitBooster;
            }

            if (value == "defenseCombat")
            {
                return ConsumableSlotType.DefenseCombat;
            }

            return ConsumableSlotType.DefenseBooster;
        }

        /// <summary>
        /// Shooting and BeingHit have keywords, and BattleEnd is the fallback.
        /// </summary>
        public static ConsumableConsumeType GetConsumableConsumeTypeForString(string value)
        {
            if (value == "shooting")
            {
                return ConsumableConsumeType.Shooting;
            }

            if (value == "beingHit")
            {
                return ConsumableConsumeType.BeingHit;
            }

            return ConsumableConsumeType.BattleEnd;
        }

        /// <summary>
        /// Thirteen keywords are checked, and the final return gives Research for everything else.
        /// The 'upgrade' keyword maps to ContextMenuButtonType.Upgrade here but to
        /// ContextDefinitionItemState.Upgrade in the next method, because each method keeps its own
        /// list.
        /// </summary>
        public static ContextMenuButtonType GetContextMenuButtonTypeForString(string value)
        {
            if (value == "info")
            {
                return ContextMenuButtonType.Info;
            }

            if (value == "upgrade")
            {
                return ContextMenuButtonType.Upgrade;
            }

            if (value == "skip")
            {
                return ContextMenuButtonType.Skip;
            }

            if (value == "freeSkip")
            {
                return ContextMenuButtonType.FreeSkip;
            }

            if (value == "timeSkip")
            {
                return ContextMenuButtonType.TimeSkip;
            }

            if (value == "move")
            {
                return ContextMenuButtonType.Move;
            }

            if (value == "demolish")
            {
                return ContextMenuButtonType.Demolish;
            }

            if (value == "rotate")
            {
                return ContextMenuButtonType.Rotate;
            }

            if (value == "store")
            {
                return ContextMenuButtonType.Store;
            }

            if (value == "collectResources")
            {
                return ContextMenuButtonType.CollectResources;
            }

            if (value == "unitManagement")
            {
                return ContextMenuButtonType.UnitManagement;
            }

            if (value == "alliance")
            {
                return ContextMenuButtonType.Alliance;
            }

            if (value == "supportTools")
            {
                return ContextMenuButtonType.SupportTools;
            }

            return ContextMenuButtonType.Research;
        }

        /// <summary>
        /// Three keywords are recognised, and MaxLevel is the fallback.
        /// </summary>
        public static ContextDefinitionItemState GetContextDefinitionItemStateForString(string value)
        {
            if (value == "normal")
            {
                return ContextDefinitionItemState.Normal;
            }

            if (value == "construction")
            {
                return ContextDefinitionItemState.Construction;
            }

            if (value == "upgrade")
            {
                return ContextDefinitionItemState.Upgrade;
            }

            return ContextDefinitionItemState.MaxLevel;
        }

        /// <summary>
        /// Three quest categories have keywords, and RetentionChestPve is returned otherwise.
        /// </summary>
        public static QuestType GetQuestTypeForString(string value)
        {
            if (value == "economy")
            {
                return QuestType.Economy;
            }

            if (value == "military")
            {
                return QuestType.Military;
            }

            if (value == "social")
            {
                return QuestType.Social;
            }

            return QuestType.RetentionChestPve;
        }

        /// <summary>
        /// The longest chain, with twenty-two keywords. Each is an exact full match, so close names
        /// such as 'lootPvp' and 'lootPvpDefending' cannot shadow each other. An unknown string
        /// makes twenty-two comparisons before OpenInboxMessage is returned. 'spawn' also appears
        /// in GetCostTypeForString but maps to ConditionType here.
        /// </summary>
        public static ConditionType GetConditionTypeForString(string value)
        {
            if (value == "buildingLevel")
            {
                return ConditionType.BuildingLevel;
            }

            if (value == "defenseLevel")
            {
                return ConditionType.DefenseLevel;
            }

            if (value == "collect")
            {
                return ConditionType.Collect;
            }

            if (value == "spend")
            {
                return ConditionType.Spend;
            }

            if (value == "collectStarsPve")
            {
                return ConditionType.CollectStarsPve;
            }

            if (value == "collectStarsPvp")
            {
                return ConditionType.CollectStarsPvp;
            }

            if (value == "haveStarsPve")
            {
                return ConditionType.HaveStarsPve;
            }

            if (value == "haveUnlockedSagaMapLevel")
            {
                return ConditionType.HaveUnlockedSagaMapLevel;
            }

            if (value == "oneStarVictoryPve")
            {
                return ConditionType.OneStarVictoryPve;
            }

            if (value == "threeStarVictoryPve")
            {
                return ConditionType.ThreeStarVictoryPve;
            }

            if (value == "threeStarVictoryHardPve")
            {
                return ConditionType.ThreeStarVictoryHardPve;
            }

            if (value == "destroy")
            {
                return ConditionType.Destroy;
            }

            if (value == "lootPvp")
            {
                return ConditionType.LootPvp;
            }

            if (value == "lootPvpDefending")
            {
                return ConditionType.LootPvpDefending;
            }

            if (value == "lootPve")
            {
                return ConditionType.LootPve;
            }

            if (value == "unitLevel")
            {
                return ConditionType.UnitLevel;
            }

            if (value == "spawn")
            {
                return ConditionType.Spawn;
            }

            if (value == "playerLevel")
            {
                return ConditionType.PlayerLevel;
            }

            if (value == "quest")
            {
                return ConditionType.Quest;
            }

            if (value == "playerName")
            {
                return ConditionType.PlayerName;
            }

            if (value == "payment")
            {
                return ConditionType.Payment;
            }

            if (value == "joinAlliance")
            {
                return ConditionType.JoinAlliance;
            }

            return ConditionType.OpenInboxMessage;

		}
		/// <summary>
		/// Recognises 'airStrike' and 'stealthReveal'. UnitRepair is returned otherwise.
		/// </summary>
		public static SupportToolLogicType GetSupportToolLogicTypeForString(string value)
		{
			if (value == "airStrike")
			{
				return SupportToolLogicType.AirStrike;
			}

			if (value == "stealthReveal")
			{
				return SupportToolLogicType.StealthReveal;
			}
			return SupportToolLogicType.UnitRepair;
		}
		/// <summary>
		/// The argument is never read: every call returns PvpPointsTitle, whatever the string.
		/// </summary>
		public static TitleType GetTitleTypeForString(string value)
        {
            return TitleType.PvpPointsTitle;
        }

        /// <summary>
        /// Only 'all' gives All. Any other value gives Step.
        /// </summary>
        public static LevelBracketType GetLevelBracketTypeForString(string value)
        {
            if (value == "all")
            {
                return LevelBracketType.All;
            }

            return LevelBracketType.Step;
        }

        /// <summary>
        /// Only the lowercase 'primeday' gives Primeday. 'primeDay' or any other string gives
        /// PointEvent.
        /// </summary>
        public static EventType GetEventTypeForString(string value)
        {
            if (value == "primeday")
            {
                return EventType.Primeday;
            }

            return EventType.PointEvent;
        }

        /// <summary>
        /// Five keywords are checked, with 'default' tested after the unit and defense kinds.
        /// Because each test is an exact match, the order does not change results, and
        /// DefenseBooster is the fallback. 'unitCombat' and 'unitBooster' also appear in
        /// GetConsumableSlotTypeForString but yield PackageType members here.
        /// </summary>
        public static PackageType GetPackageTypeForString(string value)
        {
            if (value == "unitXp")
            {
                return PackageType.UnitXp;
            }

            if (value == "unitCombat")
            {
                return PackageType.UnitCombat;
            }

            if (value == "unitBooster")
            {
                return PackageType.UnitBooster;
            }

            if (value == "defenseCombat")
            {
                return PackageType.DefenseCombat;
            }

            if (value == "default")
            {
                return PackageType.Default;
            }

            return PackageType.DefenseBooster;
        }

        /// <summary>
        /// Unlike the other methods, these keywords start with a capital letter: 'Alpine' and
        /// 'Winter' match, while 'alpine' falls through to Canyon.
        /// </summary>
        public static SettingType GetSettingTypeForString(string value)
        {
            if (value == "Alpine")
            {
                return SettingType.Alpine;
            }

            if (value == "Winter")
            {
                return SettingType.Winter;
            }

            return SettingType.Canyon;
        }

        /// <summary>
        /// Only 'threshold' gives Threshold. Every other value, null included, gives Top.
        /// </summary>
        public static PointEventStepType GetPointEventStepTypeForString(string value)
        {
            if (value == "threshold")
            {
                return PointEventStepType.Threshold;
            }

            return PointEventStepType.Top;
        }
        #endregion Public Methods
    }
}
