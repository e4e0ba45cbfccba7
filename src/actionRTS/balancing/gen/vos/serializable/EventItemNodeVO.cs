/*
 * Describes an event: a type string and a minimum and a maximum player level id, in
 * Unity-serialized private fields behind plain properties. Nothing is seeded when it is built
 * empty, so Type is null and both ids are 0. The copy constructor takes all three from any
 * IEventItemNodeVO, and both ids are stored exactly as given.
 */
using com.elroria.actionRTS.entities.serializable.vos;
using com.elroria.gameEntity.vos.balancing.items;
using System;
using UnityEngine;
using com.elroria.actionRTS.balancing.gen.vos.serializable;

namespace com.elroria.actionRTS.balancing.gen.vos.serializable
{
	/// <summary>
	/// EventItemNodeVO
	/// </summary>
	[System.Serializable]
	public class EventItemNodeVO : ItemNodeVO, IItemNodeVO, IEventItemNodeVO
	{
	

		[SerializeField]
		string type;


		[SerializeField]
		int minPlayerLevelId;


		[SerializeField]
		int maxPlayerLevelId;
	
		// constructor

		public EventItemNodeVO()
		{
		}

		public EventItemNodeVO(IEventItemNodeVO original) : base(original)
		{
			Type = original.Type;
			MinPlayerLevelId = original.MinPlayerLevelId;
			MaxPlayerLevelId = original.MaxPlayerLevelId;
		}
	
		#region IEventItemNodeVO

		public string Type
		{
			get { return type; }
			set { type = value; }
		}

		public int MinPlayerLevelId
		{
			get { return minPlayerLevelId; }
			set { minPlayerLevelId = value; }
		}

		public int MaxPlayerLevelId
		{
			get { return maxPlayerLevelId; }
			set { maxPlayerLevelId = value; }
		}

		#endregion
	
	}

	
}
