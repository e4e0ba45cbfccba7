/*
 * Holds a type string, an int id and a long value on top of ItemNodeVO, serializable by Unity,
 * with a copy constructor from IObjectiveItemNodeVO and plain get/set properties.
 */
using UnityEngine;
using com.elroria.gameEntity.vos.balancing.cost;
using com.elroria.gameEntity.vos.balancing.items;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.entities.serializable.vos;
using com.elroria.actionRTS.balancing.gen.vos.serializable;

namespace com.elroria.actionRTS.balancing.gen.vos.serializable {
		[System.SerializableAttribute()]
		public class ObjectiveItemNodeVO : ItemNodeVO, IItemNodeVO, IObjectiveItemNodeVO {
			#pragma warning disable 0109
			/* custom data */
			[UnityEngine.SerializeField]
			private new string type;
			[UnityEngine.SerializeField]
			private new int xmlId;
			[UnityEngine.SerializeField]
			private new long value;
			
			public ObjectiveItemNodeVO() {}
			public ObjectiveItemNodeVO(IObjectiveItemNodeVO original) : base(original) {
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
			/// In the getter, value names the field; in the setter it names the implicit parameter,
			/// so this.value is needed there to reach the field.
			/// </summary>
			public long Value {
				get { return value; }
				set {
					this.value = value;
				}
			}
		}
}
