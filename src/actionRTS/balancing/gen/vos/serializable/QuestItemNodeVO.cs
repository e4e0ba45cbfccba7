/*
 * Describes a quest with three lists (preconditions, objectives, rewards), a type string, three
 * flags and a priority, serializable by Unity on top of ItemNodeVO. The parameterless constructor
 * sets the flags' starting values; the copy constructor rebuilds every list entry as a new
 * concrete node and copies the scalars. The three list properties each hand back a new
 * interface-typed list, so lasting list edits go through the public underscore fields.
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
		public class QuestItemNodeVO : ItemNodeVO, IItemNodeVO, IQuestItemNodeVO {
			#pragma warning disable 0109
			/* custom data */
			public List<PreconditionItemNodeVO> _preconditions = new List<PreconditionItemNodeVO>();
			/// <summary>
			/// These public lists, with _preconditions above, are what Unity serializes; the
			/// interface-typed properties below copy from them on each read.
			/// </summary>
			public List<ObjectiveItemNodeVO> _objectives = new List<ObjectiveItemNodeVO>();
			public List<RewardItemNodeVO> _rewards = new List<RewardItemNodeVO>();
			[UnityEngine.SerializeField]
			private new string questType;
			[UnityEngine.SerializeField]
			private new bool isHidden;
			[UnityEngine.SerializeField]
			private new bool isLooping;
			[UnityEngine.SerializeField]
			private new bool canBeRecommended;
			[UnityEngine.SerializeField]
			private new int priority;
			
			/// <summary>
			/// CanBeRecommended starts true, unlike the bool default, while IsHidden and IsLooping
			/// start false, the same as the default.
			/// </summary>
			public QuestItemNodeVO() {
				IsHidden = false;
				IsLooping = false;
				CanBeRecommended = true;
			}
			/// <summary>
			/// Skips the parameterless constructor, so CanBeRecommended is true here only when
			/// original.CanBeRecommended is true.
			/// </summary>
			public QuestItemNodeVO(IQuestItemNodeVO original) : base(original) {
				for(int i = 0; i < original.Preconditions.Count; i++) {
					_preconditions.Add(new PreconditionItemNodeVO(original.Preconditions[i]));
				}
				for(int i = 0; i < original.Objectives.Count; i++) {
					_objectives.Add(new ObjectiveItemNodeVO(original.Objectives[i]));
				}
				for(int i = 0; i < original.Rewards.Count; i++) {
					_rewards.Add(new RewardItemNodeVO(original.Rewards[i]));
				}
				QuestType = original.QuestType;
				IsHidden = original.IsHidden;
				IsLooping = original.IsLooping;
				CanBeRecommended = original.CanBeRecommended;
				Priority = original.Priority;
			}
			
			/* data exports */
			public List<IPreconditionItemNodeVO> Preconditions { get { return _preconditions.Cast<IPreconditionItemNodeVO>().ToList(); } }
			public List<IObjectiveItemNodeVO> Objectives { get { return _objectives.Cast<IObjectiveItemNodeVO>().ToList(); } }
			public List<IRewardItemNodeVO> Rewards { get { return _rewards.Cast<IRewardItemNodeVO>().ToList(); } }
			public string QuestType {
				get { return questType; }
				set {
					this.questType = value;
				}
			}
			public bool IsHidden {
				get { return isHidden; }
				set {
					this.isHidden = value;
				}
			}
			public bool IsLooping {
				get { return isLooping; }
				set {
					this.isLooping = value;
				}
			}
			public bool CanBeRecommended {
				get { return canBeRecommended; }
				set {
					this.canBeRecommended = value;
				}
			}
			public int Priority {
				get { return priority; }
				set {
					this.priority = value;
				}
			}
		}
}
