/*
 * Holds a type string, an int id and a long value on top of ItemNodeVO, serializable by Unity; its
 * fields match those of ObjectiveItemNodeVO, and QuestItemNodeVO keeps a list of these next to its
 * objectives.
 */
using UnityEngine;
using com.elroria.gameEntity.vos.balancing.cost;
using com.elroria.gameEntity.vos.balancing.items;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.entities.serializable.vos;
using com.elroria.actionRTS.balancing.gen.vos.serializable;

namespace com.elroria.actionRTS.balancing.gen.vos.serializable {
		[System.SerializableAttribute()]
		public class PreconditionItemNodeVO : ItemNodeVO, IItemNodeVO, IPreconditionItemNodeVO {
			#pragma warning disable 0109
			/* custom data */
			[UnityEngine.SerializeField]
			private new string type;
			[UnityEngine.SerializeField]
			private new int xmlId;
			[UnityEngine.SerializeField]
			private new long value;
			
			public PreconditionItemNodeVO() {}
			public PreconditionItemNodeVO(IPreconditionItemNodeVO original) : base(original) {
				Type = original.Type;
				XmlId = original.XmlId;
				Value = original.Value;
			}
			
			/* data exports */
			public string Type {
				get { return type; }
				set {
					this.type = value;
				}
			}
			public int XmlId {
				get { return xmlId; }
				set {
					this.xmlId = value;
				}
			}
			/// <summary>
			/// The setter needs this.value because the bare name there means the incoming
			/// parameter.
			/// </summary>
			public long Value {
				get { return value; }
				set {
					this.value = value;
				}
			}
		}
}
