/*
 * Holds a slot record on top of ItemNodeVO, serializable by Unity: a cost list, a type string, a
 * default building level id, a required player level id and a lock flag. The parameterless
 * constructor starts unlocked, the copy constructor rebuilds the costs and copies the rest, and
 * Costs returns a new interface-typed list on each read.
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
		public class PlayerbaseslotItemNodeVO : ItemNodeVO, IItemNodeVO, IPlayerbaseslotItemNodeVO {
			#pragma warning disable 0109
			/* custom data */
			public List<CostNodeVO> _costs = new List<CostNodeVO>();
			[UnityEngine.SerializeField]
			private new string type;
			[UnityEngine.SerializeField]
			private new int defaultBuildingLevelId;
			[UnityEngine.SerializeField]
			private new int requiredPlayerLevelId;
			[UnityEngine.SerializeField]
			private new bool isLocked;
			
			public PlayerbaseslotItemNodeVO() {
				IsLocked = false;
			}
			/// <summary>
			/// Does not run the parameterless constructor, so IsLocked comes only from
			/// original.IsLocked.
			/// </summary>
			public PlayerbaseslotItemNodeVO(IPlayerbaseslotItemNodeVO original) : base(original) {
				// Each cost is rebuilt as a new CostNodeVO, so the copy holds its own cost objects
				// in the source order; the Costs getter, in contrast, wraps the stored objects in
				// a new list, and adding to that list adds nothing to this slot.
				for(int i = 0; i < original.Costs.Count; i++) {
					_costs.Add(new CostNodeVO(original.Costs[i]));
				}
				Type = original.Type;
				DefaultBuildingLevelId = original.DefaultBuildingLevelId;
				RequiredPlayerLevelId = original.RequiredPlayerLevelId;
				IsLocked = original.IsLocked;
			}
			
			/* data exports */
			public List<ICostNodeVO> Costs { get { return _costs.Cast<ICostNodeVO>().ToList(); } }
			public string Type {
				get { return type; }
				set {
					this.type = value;
				}
			}
			public int DefaultBuildingLevelId {
				get { return defaultBuildingLevelId; }
				set {
					this.defaultBuildingLevelId = value;
				}
			}
			public int RequiredPlayerLevelId {
				get { return requiredPlayerLevelId; }
				set {
					this.requiredPlayerLevelId = value;
				}
			}
			public bool IsLocked {
				get { return isLocked; }
				set {
					this.isLocked = value;
				}
			}
		}
}
