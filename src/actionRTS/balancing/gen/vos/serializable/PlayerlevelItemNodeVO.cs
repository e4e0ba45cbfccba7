/*
 * Holds a level record with three lists (rewards, buffs, costs) and five scalars, serializable by
 * Unity as an extension of ItemNodeVO. The copy constructor rebuilds each list entry by entry as
 * new RewardItemNodeVO, BuffNodeVO and CostNodeVO objects, then copies the scalars through their
 * setters. The list properties cast the stored concrete lists to their interface types and return
 * new lists on each read.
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
		public class PlayerlevelItemNodeVO : ItemNodeVO, IItemNodeVO, IPlayerlevelItemNodeVO {
			#pragma warning disable 0109
			/* custom data */
			public List<RewardItemNodeVO> _rewards = new List<RewardItemNodeVO>();
			/// <summary>
			/// These public lists, with _rewards above, are what Unity serializes; the
			/// interface-typed properties below are read-only copies built from them.
			/// </summary>
			public List<BuffNodeVO> _buffs = new List<BuffNodeVO>();
			public List<CostNodeVO> _costs = new List<CostNodeVO>();
			[UnityEngine.SerializeField]
			private new int playerId;
			[UnityEngine.SerializeField]
			private new int level;
			/// <summary>
			/// RequiredXp is a long, unlike the int fields, so it can hold amounts past
			/// int.MaxValue (2,147,483,647).
			/// </summary>
			[UnityEngine.SerializeField]
			private new long requiredXp;
			[UnityEngine.SerializeField]
			private new bool unlocksPvp;
			[UnityEngine.SerializeField]
			private new int allowedUnitAmount;
			
			/// <summary>
			/// UnlocksPvp is set to false, the bool default; the copy constructor does not chain
			/// here.
			/// </summary>
			public PlayerlevelItemNodeVO() {
				UnlocksPvp = false;
			}
			public PlayerlevelItemNodeVO(IPlayerlevelItemNodeVO original) : base(original) {
				// The three lists are filled in declaration order, each keeping its source order.
				for(int i = 0; i < original.Rewards.Count; i++) {
					_rewards.Add(new RewardItemNodeVO(original.Rewards[i]));
				}
				for(int i = 0; i < original.Buffs.Count; i++) {
					_buffs.Add(new BuffNodeVO(original.Buffs[i]));
				}
				for(int i = 0; i < original.Costs.Count; i++) {
					_costs.Add(new CostNodeVO(original.Costs[i]));
				}
				PlayerId = original.PlayerId;
				Level = original.Level;
				RequiredXp = original.RequiredXp;
				UnlocksPvp = original.UnlocksPvp;
				AllowedUnitAmount = original.AllowedUnitAmount;
			}
			
			/* data exports */
			public List<IRewardItemNodeVO> Rewards { get { return _rewards.Cast<IRewardItemNodeVO>().ToList(); } }
			public List<IBuffNodeVO> Buffs { get { return _buffs.Cast<IBuffNodeVO>().ToList(); } }
			public List<ICostNodeVO> Costs { get { return _costs.Cast<ICostNodeVO>().ToList(); } }
			public int PlayerId {
				get { return playerId; }
				set {
					this.playerId = value;
				}
			}
			public int Level {
				get { return level; }
				set {
					this.level = value;
				}
			}
			public long RequiredXp {
				get { return requiredXp; }
				set {
					this.requiredXp = value;
				}
			}
			public bool UnlocksPvp {
				get { return unlocksPvp; }
				set {
					this.unlocksPvp = value;
				}
			}
			public int AllowedUnitAmount {
				get { return allowedUnitAmount; }
				set {
					this.allowedUnitAmount = value;
				}
			}
		}
}
