/*
 * Groups a list of step nodes with a level bracket id and an event id, serializable by Unity on
 * top of ItemNodeVO. The copy constructor builds a new PointeventstepItemNodeVO for each source
 * step, and that constructor in turn rebuilds the step's rewards, so copying a bracket copies its
 * steps and their rewards.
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
		public class PointeventbracketItemNodeVO : ItemNodeVO, IItemNodeVO, IPointeventbracketItemNodeVO {
			#pragma warning disable 0109
			/* custom data */
			public List<PointeventstepItemNodeVO> _pointeventsteps = new List<PointeventstepItemNodeVO>();
			[UnityEngine.SerializeField]
			private new int levelBracketId;
			[UnityEngine.SerializeField]
			private new int eventId;
			
			
			public PointeventbracketItemNodeVO() {}
			public PointeventbracketItemNodeVO(IPointeventbracketItemNodeVO original) : base(original) {
				// The copy keeps the source step order; the Pointeventsteps getter returns a new
				// list of the stored step objects, so edits to a step's fields do reach this
				// bracket, while list edits do not.
				for(int i = 0; i < original.Pointeventsteps.Count; i++) {
					_pointeventsteps.Add(new PointeventstepItemNodeVO(original.Pointeventsteps[i]));
				}
				LevelBracketId = original.LevelBracketId;
				EventId = original.EventId;
			}
			
			/* data exports */
			public List<IPointeventstepItemNodeVO> Pointeventsteps { get { return _pointeventsteps.Cast<IPointeventstepItemNodeVO>().ToList(); } }
			public int LevelBracketId {
				get { return levelBracketId; }
				set {
					this.levelBracketId = value;
				}
			}
			public int EventId {
				get { return eventId; }
				set {
					this.eventId = value;
				}
			}
		}
}
