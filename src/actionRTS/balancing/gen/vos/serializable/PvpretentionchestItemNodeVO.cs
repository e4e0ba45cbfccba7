/*
 * Holds a reward list and an int star count on top of ItemNodeVO, serializable by Unity. The copy
 * constructor rebuilds the rewards as new RewardItemNodeVO objects and then copies AmountPvpStars;
 * Rewards returns a fresh interface-typed list on every read.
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
		public class PvpretentionchestItemNodeVO : ItemNodeVO, IItemNodeVO, IPvpretentionchestItemNodeVO {
			#pragma warning disable 0109
			/* custom data */
			public List<RewardItemNodeVO> _rewards = new List<RewardItemNodeVO>();
			/// <summary>
			/// Any int is accepted, including zero or negative counts; no check is made here.
			/// </summary>
			[UnityEngine.SerializeField]
			private new int amountPvpStars;
			
			public PvpretentionchestItemNodeVO() {}
			public PvpretentionchestItemNodeVO(IPvpretentionchestItemNodeVO original) : base(original) {
				for(int i = 0; i < original.Rewards.Count; i++) {
					_rewards.Add(new RewardItemNodeVO(original.Rewards[i]));
				}
				AmountPvpStars = original.AmountPvpStars;
			}
			
			/* data exports */
			public List<IRewardItemNodeVO> Rewards { get { return _rewards.Cast<IRewardItemNodeVO>().ToList(); } }
			public int AmountPvpStars {
				get { return amountPvpStars; }
				set {
					this.amountPvpStars = value;
				}
			}
		}
}
