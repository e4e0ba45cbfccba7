/*
 * Describes a package with a cost list, a reward list and five scalar settings, serializable by
 * Unity on top of ItemNodeVO. The copy constructor rebuilds both lists from the original's entries
 * as new CostNodeVO and RewardItemNodeVO objects, then copies the scalars. Costs and Rewards hand
 * out freshly built interface-typed lists, so lasting list changes go through _costs and _rewards.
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
		public class PackageItemNodeVO : ItemNodeVO, IItemNodeVO, IPackageItemNodeVO {
			#pragma warning disable 0109
			/* custom data */
			public List<CostNodeVO> _costs = new List<CostNodeVO>();
			/// <summary>
			/// The two lists are public, so Unity serializes them without SerializeField; they are
			/// the stored state behind Costs and Rewards.
			/// </summary>
			public List<RewardItemNodeVO> _rewards = new List<RewardItemNodeVO>();
			[UnityEngine.SerializeField]
			private new string type;
			[UnityEngine.SerializeField]
			private new bool soldInShop;
			[UnityEngine.SerializeField]
			private new int priority;
			[UnityEngine.SerializeField]
			private new int maxPackageCount;
			[UnityEngine.SerializeField]
			private new int minPlayerLevelId;
			
			/// <summary>
			/// Sets SoldInShop to false, which is already the bool default; the copy constructor
			/// does not chain here.
			/// </summary>
			public PackageItemNodeVO() {
				SoldInShop = false;
			}
			public PackageItemNodeVO(IPackageItemNodeVO original) : base(original) {
				for(int i = 0; i < original.Costs.Count; i++) {
					_costs.Add(new CostNodeVO(original.Costs[i]));
				}
				for(int i = 0; i < original.Rewards.Count; i++) {
					_rewards.Add(new RewardItemNodeVO(original.Rewards[i]));
				}
				Type = original.Type;
				SoldInShop = original.SoldInShop;
				Priority = original.Priority;
				MaxPackageCount = original.MaxPackageCount;
				MinPlayerLevelId = original.MinPlayerLevelId;
			}
			
			/* data exports */
			public List<ICostNodeVO> Costs { get { return _costs.Cast<ICostNodeVO>().ToList(); } }
			/// <summary>
			/// Cast then ToList builds a new List on every read, so adding to or removing from the
			/// result leaves the stored list unchanged, though the element objects are the stored
			/// ones.
			/// </summary>
			public List<IRewardItemNodeVO> Rewards { get { return _rewards.Cast<IRewardItemNodeVO>().ToList(); } }
			public string Type {
				get { return type; }
				set {
					this.type = value;
				}
			}
			public bool SoldInShop {
				get { return soldInShop; }
				set {
					this.soldInShop = value;
				}
			}
			public int Priority {
				get { return priority; }
				set {
					this.priority = value;
				}
			}
			public int MaxPackageCount {
				get { return maxPackageCount; }
				set {
					this.maxPackageCount = value;
				}
			}
			public int MinPlayerLevelId {
				get { return minPlayerLevelId; }
				set {
					this.minPlayerLevelId = value;
				}
			}
		}
}
