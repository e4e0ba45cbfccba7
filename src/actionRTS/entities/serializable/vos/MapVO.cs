/*
 * Battle map built on MapBaseVO: the base constructor copies the shared map data, then each kind
 * of placed object is converted to its serializable node type, one list per kind. The interface
 * properties rebuild a typed list from these lists on every read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.elroria.actionRTS.entities.commons.vos;
using UnityEngine;

namespace com.elroria.actionRTS.entities.serializable.vos
{
	/// <summary>
	/// A battle map asset ("actmap" + id): the objects placed on it and how many units may join.
	/// </summary>
	[Serializable]
	public class MapVO : MapBaseVO, IMapVO
	{
		/// <summary>
		/// There is one list of concrete node types per object kind, so that Unity's serializer can
		/// store them.
		/// </summary>
		public List<MapBlockerItemNodeVO> _blockers = new List<MapBlockerItemNodeVO>();
		public List<MapBuildingItemNodeVO> _buildings = new List<MapBuildingItemNodeVO>();
		public List<MapDecorationItemNodeVO> _decorations = new List<MapDecorationItemNodeVO>();
		public List<MapRatingObjectItemNodeVO> _ratingObjects = new List<MapRatingObjectItemNodeVO>();
		public List<MapUnitItemNodeVO> _units = new List<MapUnitItemNodeVO>();

		public MapVO()
		{
		}

		public MapVO(IMapVO original) : base(original)
		{
			AllowedUnitAmount = original.AllowedUnitAmount;
			// Every list of the original must be non-null; an empty one gives an empty list here.
			// Select keeps the order of the objects.
			_blockers = original.Blockers.Select(n => new MapBlockerItemNodeVO(n)).ToList();
			_buildings = original.Buildings.Select(n => new MapBuildingItemNodeVO(n)).ToList();
			_decorations = original.Decorations.Select(n => new MapDecorationItemNodeVO(n)).ToList();
			_ratingObjects = original.RatingObjects.Select(n => new MapRatingObjectItemNodeVO(n)).ToList();
			_units = original.Units.Select(n => new MapUnitItemNodeVO(n)).ToList();
		}

		[field: SerializeField]
		public int AllowedUnitAmount { get; set; }

		/// <summary>
		/// Cast keeps the stored objects: editing an entry of the returned list edits the map, but
		/// adding or removing an entry does not.
		/// </summary>
		public List<IMapBlockerItemNodeVO> Blockers
		{
			get { return _blockers.Cast<IMapBlockerItemNodeVO>().ToList(); }
		}

		public List<IMapBuildingItemNodeVO> Buildings
		{
			get { return _buildings.Cast<IMapBuildingItemNodeVO>().ToList(); }
		}

		public List<IMapDecorationItemNodeVO> Decorations
		{
			get { return _decorations.Cast<IMapDecorationItemNodeVO>().ToList(); }
		}

		public List<IMapRatingObjectItemNodeVO> RatingObjects
		{
			get { return _ratingObjects.Cast<IMapRatingObjectItemNodeVO>().ToList(); }
		}

		public List<IMapUnitItemNodeVO> Units
		{
			get { return _units.Cast<IMapUnitItemNodeVO>().ToList(); }
		}
	}
}
