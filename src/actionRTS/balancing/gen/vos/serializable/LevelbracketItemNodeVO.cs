/*
 * Holds a bracket record on top of ItemNodeVO, serializable by Unity: a type string, a minimum and
 * a maximum player level id, and an int flag. An instance is either built empty for the serializer
 * or copied from an ILevelbracketItemNodeVO, and every property reads or writes its private field
 * with no checks.
 */
using UnityEngine;
using com.elroria.gameEntity.vos.balancing.cost;
using com.elroria.gameEntity.vos.balancing.items;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.entities.serializable.vos;
using com.elroria.actionRTS.balancing.gen.vos.serializable;

namespace com.elroria.actionRTS.balancing.gen.vos.serializable {
		[System.SerializableAttribute()]
		public class LevelbracketItemNodeVO : ItemNodeVO, IItemNodeVO, ILevelbracketItemNodeVO {
			#pragma warning disable 0109
			/* custom data */
			[UnityEngine.SerializeField]
			private new string type;
			[UnityEngine.SerializeField]
			private new int minPlayerLevelId;
			[UnityEngine.SerializeField]
			private new int maxPlayerLevelId;
			/// <summary>
			/// Kept as an int rather than a bool, so the setter accepts values other than 0 and 1.
			/// </summary>
			[UnityEngine.SerializeField]
			private new int visibleInHighscore;
			
			public LevelbracketItemNodeVO() {}
			/// <summary>
			/// Copies the base part through base(original) first, then the four own fields through
			/// their setters; nothing checks that the minimum id is at most the maximum.
			/// </summary>
			public LevelbracketItemNodeVO(ILevelbracketItemNodeVO original) : base(original) {
				Type = original.Type;
				MinPlayerLevelId = original.MinPlayerLevelId;
				MaxPlayerLevelId = original.MaxPlayerLevelId;
				VisibleInHighscore = original.VisibleInHighscore;
			}
			
			/* data exports */
			public string Type {
				get { return type; }
				set {
					this.type = value;
				}
			}
			public int MinPlayerLevelId {
				get { return minPlayerLevelId; }
				set {
					this.minPlayerLevelId = value;
				}
			}
			public int MaxPlayerLevelId {
				get { return maxPlayerLevelId; }
				set {
					this.maxPlayerLevelId = value;
				}
			}
			public int VisibleInHighscore {
				get { return visibleInHighscore; }
				set {
					this.visibleInHighscore = value;
				}
			}
		}
}
