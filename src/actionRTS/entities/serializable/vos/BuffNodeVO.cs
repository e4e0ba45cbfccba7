/*
 * Holds one buff's balancing data as Unity-serialized fields behind read-write properties. The
 * copy constructor copies the item node part through ItemNodeVO, then the six buff values.
 */
using System;
using com.elroria.gameEntity.vos.balancing.items;
using UnityEngine;

namespace com.elroria.actionRTS.entities.serializable.vos
{
	[Serializable]
	public class BuffNodeVO : ItemNodeVO, IBuffNodeVO
	{
		[SerializeField]
		private string calculationType;
		
		[SerializeField]
		private int buffScopeId;
		
		[SerializeField]
		private int propertyId;
		
		[SerializeField]
		private string propertyName;
		
		[SerializeField]
		private float value;
		
		[SerializeField]
		private string scope;

		public BuffNodeVO()
		{
		}

		/// <summary>
		/// The source is read only through IBuffNodeVO, so any implementation can be copied into
		/// this serializable form.
		/// </summary>
		public BuffNodeVO(IBuffNodeVO original) : base(original)
		{
			CalculationType = original.CalculationType;
			BuffScopeID = original.BuffScopeID;
			PropertyID = original.PropertyID;
			PropertyName = original.PropertyName;
			Scope = original.Scope;
			Value = original.Value;
		}
		
		public string CalculationType
		{
			get { return calculationType; }
			set { calculationType = value; }
		}

		public int BuffScopeID
		{
			get { return buffScopeId; }
			set { buffScopeId = value; }
		}

		public int PropertyID
		{
			get { return propertyId; }
			set { propertyId = value; }
		}

		public string PropertyName
		{
			get { return propertyName; }
			set { propertyName = value; }
		}

		public float Value
		{
			get { return value; }
			// this.value names the field, since value alone is the setter's incoming argument.
			set { this.value = value; }
		}

		public string Scope
		{
			get { return scope; }
			set { scope = value; }
		}
	}
}
