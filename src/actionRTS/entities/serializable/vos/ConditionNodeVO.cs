using System;
using com.elroria.actionRTS.entities.commons.vos;
using UnityEngine;

namespace com.elroria.actionRTS.entities.serializable.vos
{
	/// <summary>
	/// A win, lose or star condition of a map: Name picks the kind, XmlId and MapObjectId the
	/// target, Count how many are needed.
	/// </summary>
	[Serializable]
	public class ConditionNodeVO : IConditionNodeVO
	{
		[SerializeField]
		private string name;

		[SerializeField]
		private int xmlId;

		[SerializeField]
		private int count;

		[SerializeField]
		private int mapObjectId;

		public ConditionNodeVO()
		{
		}

		public ConditionNodeVO(IConditionNodeVO original)
		{
			Name = original.Name;
			XmlId = original.XmlId;
			Count = original.Count;
			MapObjectId = original.MapObjectId;
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public int XmlId
		{
			get { return xmlId; }
			set { xmlId = value; }
		}

		public int Count
		{
			get { return count; }
			set { count = value; }
		}

		public int MapObjectId
		{
			get { return mapObjectId; }
			set { mapObjectId = value; }
		}
	}
}
