/*
 * Adds no fields to ItemNodeVO; its copy constructor only passes the original to the base
 * constructor, so a copy holds exactly the base data.
 */
using UnityEngine;
using com.elroria.gameEntity.vos.balancing.cost;
using com.elroria.gameEntity.vos.balancing.items;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.entities.serializable.vos;
using com.elroria.actionRTS.balancing.gen.vos.serializable;

namespace com.elroria.actionRTS.balancing.gen.vos.serializable {
		[System.SerializableAttribute()]
		public class LootboxItemNodeVO : ItemNodeVO, IItemNodeVO, ILootboxItemNodeVO {
			
			public LootboxItemNodeVO() {}
			public LootboxItemNodeVO(ILootboxItemNodeVO original) : base(original) {
			}
		}
}
