/*
 * Carries only a reward list on top of ItemNodeVO, serializable by Unity. The copy constructor
 * fills _rewards with a new RewardItemNodeVO for each of the original's rewards, and Rewards
 * returns a new interface-typed list per read.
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
		public class PlayerItemNodeVO : ItemNodeVO, IItemNodeVO, IPlayerItemNodeVO {
			#pragma warning disable 0109
			/* custom data */
			public List<RewardItemNodeVO> _rewards = new List<RewardItemNodeVO>();
			
			
			public PlayerItemNodeVO() {}
			public PlayerItemNodeVO(IPlayerItemNodeVO original) : base(original) {
				// Reads original.Rewards twice per pass; for a source of this class each read
				// builds the list again.
				for(int i = 0; i < original.Rewards.Count; i++) {
					_rewards.Add(new RewardItemNodeVO(original.Rewards[i]));
				}
			}
			
			/* data exports */
			public List<IRewardItemNodeVO> Rewards { get { return _rewards.Cast<IRewardItemNodeVO>().ToList(); } }
			
			
		}
}
