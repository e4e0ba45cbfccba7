/*
 * Holds a condition record on top of ItemNodeVO, serializable by Unity: a type string, a target
 * id, an amount per event point and a random weight. It has no lists; the copy constructor copies
 * the four values after the base part, and each property reads or writes its field with no checks.
 */
using UnityEngine;
using com.elroria.gameEntity.vos.balancing.cost;
using com.elroria.gameEntity.vos.balancing.items;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.entities.serializable.vos;
using com.elroria.actionRTS.balancing.gen.vos.serializable;

namespace com.elroria.actionRTS.balancing.gen.vos.serializable {
		[System.SerializableAttribute()]
		public class PointeventconditionItemNodeVO : ItemNodeVO, IItemNodeVO, IPointeventconditionItemNodeVO {
			#pragma warning disable 0109
			/* custom data */
			[UnityEngine.SerializeField]
			private new string type;
			[UnityEngine.SerializeField]
			private new int targetId;
			[UnityEngine.SerializeField]
			private new int amountPerEventPoint;
			/// <summary>
			/// Any int is accepted here, including zero or negative weights, and nothing in this
			/// class relates the weight to other conditions.
			/// </summary>
			[UnityEngine.SerializeField]
			private new int randomWeight;
			
			public PointeventconditionItemNodeVO() {}
			public PointeventconditionItemNodeVO(IPointeventconditionItemNodeVO original) : base(original) {
				Type = original.Type;
				TargetId = original.TargetId;
				AmountPerEventPoint = original.AmountPerEventPoint;
				RandomWeight = original.RandomWeight;
			}
			
			/* data exports */
			public string Type {
				get { return type; }
				set {
					this.type = value;
				}
			}
			public int TargetId {
				get { return targetId; }
				set {
					this.targetId = value;
				}
			}
			public int AmountPerEventPoint {
				get { return amountPerEventPoint; }
				set {
					this.amountPerEventPoint = value;
				}
			}
			public int RandomWeight {
				get { return randomWeight; }
				set {
					this.randomWeight = value;
				}
			}
		}
}
