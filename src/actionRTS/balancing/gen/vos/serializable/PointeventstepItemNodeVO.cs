/*
 * Describes one step with a reward list, a type string, a required point total and a TopXValue,
 * serializable by Unity as an ItemNodeVO extension. PointeventbracketItemNodeVO builds these
 * through the copy constructor, which rebuilds _rewards as new RewardItemNodeVO objects; Rewards
 * returns a fresh interface-typed list on each read.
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
		public class PointeventstepItemNodeVO : ItemNodeVO, IItemNodeVO, IPointeventstepItemNodeVO {
			#pragma warning disable 0109
			/* custom data */
			public List<RewardItemNodeVO> _rewards = new List<RewardItemNodeVO>();
			[UnityEngine.SerializeField]
			private new string type;
			/// <summary>
			/// Stored as a long, so point totals above int.MaxValue fit.
			/// </summary>
			[UnityEngine.SerializeField]
			private new long requiredPoints;
			[UnityEngine.SerializeField]
			private new int topXValue;
			
			public PointeventstepItemNodeVO() {}
			/// <summary>
			/// Rewards are copied before the scalars; the order does not matter, since each setter
			/// touches its own field.
			/// </summary>
			public PointeventstepItemNodeVO(IPointeventstepItemNodeVO original) : base(original) {
				for(int i = 0; i < original.Rewards.Count; i++) {
					_rewards.Add(new RewardItemNodeVO(original.Rewards[i]));
				}
				Type = original.Type;
				RequiredPoints = original.RequiredPoints;
				TopXValue = original.TopXValue;
			}
			
			/* data exports */
			public List<IRewardItemNodeVO> Rewards { get { return _rewards.Cast<IRewardItemNodeVO>().ToList(); } }
			public string Type {
				get { return type; }
				set {
					this.type = value;
				}
			}
			public long RequiredPoints {
				get { return requiredPoints; }
				set {
					this.requiredPoints = value;
				}
			}
			public int TopXValue {
				get { return topXValue; }
				set {
					this.topXValue = value;
				}
			}
		}
}
