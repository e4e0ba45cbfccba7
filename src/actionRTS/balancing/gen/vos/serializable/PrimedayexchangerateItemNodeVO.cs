/*
 * Pairs a country code string with an int exchange rate on top of ItemNodeVO, serializable by
 * Unity, with a copy constructor from IPrimedayexchangerateItemNodeVO and direct get/set
 * properties.
 */
using UnityEngine;
using com.elroria.gameEntity.vos.balancing.cost;
using com.elroria.gameEntity.vos.balancing.items;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.entities.serializable.vos;
using com.elroria.actionRTS.balancing.gen.vos.serializable;

namespace com.elroria.actionRTS.balancing.gen.vos.serializable {
		[System.SerializableAttribute()]
		public class PrimedayexchangerateItemNodeVO : ItemNodeVO, IItemNodeVO, IPrimedayexchangerateItemNodeVO {
			#pragma warning disable 0109
			/* custom data */
			[UnityEngine.SerializeField]
			private new string countryCode;
			/// <summary>
			/// The rate is an int, so a value with a fractional part cannot be stored directly; the
			/// shown code applies no scaling or division to it.
			/// </summary>
			[UnityEngine.SerializeField]
			private new int exchangeRate;
			
			public PrimedayexchangerateItemNodeVO() {}
			public PrimedayexchangerateItemNodeVO(IPrimedayexchangerateItemNodeVO original) : base(original) {
				CountryCode = original.CountryCode;
				ExchangeRate = original.ExchangeRate;
			}
			
			/* data exports */
			public string CountryCode {
				get { return countryCode; }
				set {
					this.countryCode = value;
				}
			}
			public int ExchangeRate {
				get { return exchangeRate; }
				set {
					this.exchangeRate = value;
				}
			}
		}
}
