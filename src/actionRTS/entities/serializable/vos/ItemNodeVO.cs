using System;
using com.elroria.gameEntity.vos.balancing.items;
using UnityEngine;

namespace com.elroria.actionRTS.entities.serializable.vos
{
	/// <summary>
	/// Base of every serializable balancing node: an id and a name.
	/// </summary>
	[Serializable]
	public class ItemNodeVO : IItemNodeVO
	{
		[SerializeField]
		private int id;

		[SerializeField]
		private string name;

		public ItemNodeVO()
		{
		}

		/// <summary>
		/// Copies id and name; the subclasses copy the rest.
		/// </summary>
		public ItemNodeVO(IItemNodeVO original)
		{
			Id = original.Id;
			Name = original.Name;
		}

		public int Id
		{
			get { return id; }
			set { id = value; }
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public override string ToString()
		{
			return "Id: " + Id + ", Name: " + Name;
		}
	}
}
