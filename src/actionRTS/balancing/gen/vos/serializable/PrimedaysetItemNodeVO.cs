/*
 * Wraps a list of PrimedayItemNodeVO entries on top of ItemNodeVO, serializable by Unity. Copying
 * a set builds a new PrimedayItemNodeVO per entry through that class's copy constructor, which
 * also rebuilds each entry's rewards, and Primedays returns a new interface-typed list per read.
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
		public class PrimedaysetItemNodeVO : ItemNodeVO, IItemNodeVO, IPrimedaysetItemNodeVO {
			#pragma warning disable 0109
			/* custom data */
			public List<PrimedayItemNodeVO> _primedays = new List<PrimedayItemNodeVO>();
			
			
			public PrimedaysetItemNodeVO() {}
			public PrimedaysetItemNodeVO(IPrimedaysetItemNodeVO original) : base(original) {
				for(int i = 0; i < original.Primedays.Count; i++) {
					_primedays.Add(new PrimedayItemNodeVO(original.Primedays[i]));
				}
			}
			
			/* data exports */
			public List<IPrimedayItemNodeVO> Primedays { get { return _primedays.Cast<IPrimedayItemNodeVO>().ToList(); } }
			
			
		}
}
