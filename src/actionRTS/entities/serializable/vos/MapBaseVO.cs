/*
 * Base asset for maps: derived classes call the protected copy constructor, which copies the
 * scalars, deep-copies version info, terrain and conditions when they are present, and converts
 * each spawn zone. Because the class is abstract, its instances always belong to a subclass such
 * as MapVO or DefenseMapVO.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.elroria.actionRTS.entities.commons.vos;
using com.elroria.gameEntity.vos.balancing;
using UnityEngine;

namespace com.elroria.actionRTS.entities.serializable.vos
{
	/// <summary>
	/// What battle maps and defense maps share: size, terrain, spawn zones and conditions. The
	/// copy constructor takes parsed data such as MapXmlVO or DefenseMapXmlVO.
	/// </summary>
	[Serializable]
	public abstract class MapBaseVO : ScriptableObject, IMapBaseVO
	{
		/// <summary>
		/// These are public fields so that Unity serializes them; the read-only interface
		/// properties below return them unchanged.
		/// </summary>
		public VersionInfoVO versionInfo;
		public MapTerrainNodeVO terrain;
		public MapConditionsNodeVO conditions;
		public List<MapSpawnZoneItemNodeVO> _spawnZones = new List<MapSpawnZoneItemNodeVO>();

		protected MapBaseVO()
		{
		}

		protected MapBaseVO(IMapBaseVO original)
		{
			Id = original.Id;
			Name = original.Name;
			Rows = original.Rows;
			Columns = original.Columns;
			Type = original.Type;
			// A null section in the original stays null here, so readers of VersionInfo, Terrain
			// and Conditions must check for null.
			versionInfo = original.VersionInfo != null ? new VersionInfoVO(original.VersionInfo) : null;
			terrain = original.Terrain != null ? new MapTerrainNodeVO(original.Terrain) : null;
			conditions = original.Conditions != null ? new MapConditionsNodeVO(original.Conditions) : null;
			// SpawnZones must not be null, because Select throws ArgumentNullException on a null
			// source. An empty list gives no spawn zones.
			_spawnZones = original.SpawnZones.Select(z => new MapSpawnZoneItemNodeVO(z)).ToList();
		}

		[field: SerializeField]
		public int Id { get; set; }

		[field: SerializeField]
		public string Name { get; set; }

		[field: SerializeField]
		public int Rows { get; set; }

		[field: SerializeField]
		public int Columns { get; set; }

		[field: SerializeField]
		public string Type { get; set; }

		public IMapConditionsNodeVO Conditions
		{
			get { return conditions; }
		}

		public IVersionInfoVO VersionInfo
		{
			get { return versionInfo; }
		}

		public IMapTerrainNodeVO Terrain
		{
			get { return terrain; }
		}

		public List<IMapSpawnZoneItemNodeVO> SpawnZones
		{
			get { return _spawnZones.Cast<IMapSpawnZoneItemNodeVO>().ToList(); }
		}
	}
}
