/*
 * Stores one string code on top of the ItemNodeVO base data, and can be built empty or copied from
 * any ILanguageItemNodeVO.
 */
using UnityEngine;
using com.elroria.gameEntity.vos.balancing.cost;
using com.elroria.gameEntity.vos.balancing.items;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.entities.serializable.vos;
using com.elroria.actionRTS.balancing.gen.vos.serializable;

namespace com.elroria.actionRTS.balancing.gen.vos.serializable {
		/// <summary>
		/// Serializable plus SerializeField lets Unity store the private field; new hides any base
		/// member of the same name, and warning CS0109 is switched off for the case where none
		/// exists.
		/// </summary>
		[System.SerializableAttribute()]
		public class LanguageItemNodeVO : ItemNodeVO, IItemNodeVO, ILanguageItemNodeVO {
			#pragma warning disable 0109
			/* custom data */
			[UnityEngine.SerializeField]
			private new string languageCodeISO;
			
			public LanguageItemNodeVO() {}
			public LanguageItemNodeVO(ILanguageItemNodeVO original) : base(original) {
				LanguageCodeISO = original.LanguageCodeISO;
			}
			
			/* data exports */
			public string LanguageCodeISO {
				get { return languageCodeISO; }
				set {
					this.languageCodeISO = value;
				}
			}
		}
}
