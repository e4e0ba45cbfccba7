/*
 * Describes one entry with a reward list, player level id bounds, two min/max value pairs, three
 * currency amounts, a buy count and a shown bonus percentage, serializable by Unity on top of
 * ItemNodeVO. A fresh instance starts from the values set in the parameterless constructor; a copy
 * takes every value from an IPrimedayItemNodeVO and rebuilds the rewards as new RewardItemNodeVO
 * objects. PrimedaysetItemNodeVO holds lists of these, and Rewards hands out a new interface-typed
 * list per read.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using com.elroria.gameEntity.vos.balancing.cost;
using com.elroria.gameEntity.vos.balancing.items;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.entities.serializable.vos;
using com.elroria.actionRTS.balancing.gen.vos.serializable;

namespace com.elroria.actionRTS.balancing.gen.vos.serializable {
		[System.SerializableAttribute()]
		public class PrimedayItemNodeVO : ItemNodeVO, IItemNodeVO, IPrimedayItemNodeVO {
			#pragma warning disable 0109
			/* custom data */
			public List<RewardItemNodeVO> _rewards = new List<RewardItemNodeVO>();
			[UnityEngine.SerializeField]
			private new int primeDayId;
			[UnityEngine.SerializeField]
			private new int minPlayerLevelId;
			[UnityEngine.SerializeField]
			private new int maxPlayerLevelId;
			/// <summary>
			/// No check ties the min fields to their max fields; a fresh instance holds 0 and -1
			/// for each of the two value pairs.
			/// </summary>
			[UnityEngine.SerializeField]
			private new int minLifeTimeValue;
			[UnityEngine.SerializeField]
			private new int maxLifeTimeValue;
			[UnityEngine.SerializeField]
			private new int min90DayValue;
			[UnityEngine.SerializeField]
			private new int max90DayValue;
			/// <summary>
			/// The three currency fields are ints, so each holds at most 2,147,483,647, and their
			/// setters do no range checks.
			/// </summary>
			[UnityEngine.SerializeField]
			private new int hardCurrencyToBuy;
			[UnityEngine.SerializeField]
			private new int realCurrencyValue;
			[UnityEngine.SerializeField]
			private new int hardCurrencyValue;
			[UnityEngine.SerializeField]
			private new int countBuyable;
			[UnityEngine.SerializeField]
			private new int shownPercentBonus;
			
			/// <summary>
			/// Sets five fields: MinLifeTimeValue and Min90DayValue to 0, matching the int default,
			/// and MaxLifeTimeValue, Max90DayValue and CountBuyable to -1; the remaining ints stay
			/// 0 and the reward list starts empty.
			/// </summary>
			public PrimedayItemNodeVO() {
				MinLifeTimeValue = 0;
				MaxLifeTimeValue = -1;
				Min90DayValue = 0;
				Max90DayValue = -1;
				CountBuyable = -1;
			}
			/// <summary>
			/// Does not chain to the parameterless constructor, so the -1 starting values are not
			/// applied here; every field is overwritten from original instead, with any -1 it holds
			/// copied as-is.
			/// </summary>
			public PrimedayItemNodeVO(IPrimedayItemNodeVO original) : base(original) {
				for(int i = 0; i < original.Rewards.Count; i++) {
					_rewards.Add(new RewardItemNodeVO(original.Rewards[i]));
				}
				PrimeDayId = original.PrimeDayId;
				MinPlayerLevelId = original.MinPlayerLevelId;
				MaxPlayerLevelId = original.MaxPlayerLevelId;
				MinLifeTimeValue = original.MinLifeTimeValue;
				MaxLifeTimeValue = original.MaxLifeTimeValue;
				Min90DayValue = original.Min90DayValue;
				Max90DayValue = original.Max90DayValue;
				HardCurrencyToBuy = original.HardCurrencyToBuy;
				RealCurrencyValue = original.RealCurrencyValue;
				HardCurrencyValue = original.HardCurrencyValue;
				CountBuyable = original.CountBuyable;
				ShownPercentBonus = original.ShownPercentBonus;
			}
			
			/* data exports */
			public List<IRewardItemNodeVO> Rewards { get { return _rewards.Cast<IRewardItemNodeVO>().ToList(); } }
			public int PrimeDayId {
				get { return primeDayId; }
				set {
					this.primeDayId = value;
				}
			}
			public int MinPlayerLevelId {
				get { return minPlayerLevelId; }
				set {
					this.minPlayerLevelId = value;
				}
			}
			public int MaxPlayerLevelId {
				get { return maxPlayerLevelId; }
				set {
					this.maxPlayerLevelId = value;
				}
			}
			public int MinLifeTimeValue {
				get { return minLifeTimeValue; }
				set {
					this.minLifeTimeValue = value;
				}
			}
			public int MaxLifeTimeValue {
				get { return maxLifeTimeValue; }
				set {
					this.maxLifeTimeValue = value;
				}
			}
			public int Min90DayValue {
				get { return min90DayValue; }
				set {
					this.min90DayValue = value;
				}
			}
			public int Max90DayValue {
				get { return max90DayValue; }
				set {
					this.max90DayValue = value;
				}
			}
			public int HardCurrencyToBuy {
				get { return hardCurrencyToBuy; }
				set {
					this.hardCurrencyToBuy = value;
				}
			}
			public int RealCurrencyValue {
				get { return realCurrencyValue; }
				set {
					this.realCurrencyValue = value;
				}
			}
			public int HardCurrencyValue {
				get { return hardCurrencyValue; }
				set {
					this.hardCurrencyValue = value;
				}
			}
			public int CountBuyable {
				get { return countBuyable; }
				set {
					this.countBuyable = value;
				}
			}
			public int ShownPercentBonus {
				get { return shownPercentBonus; }
				set {
					this.shownPercentBonus = value;
				}
			}
		}
}
