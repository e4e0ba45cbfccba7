/*
 * Serializable property definition: ItemNodeVO's constructor copies the id and name, then this one
 * copies each buff into a BuffNodeVO, followed by the remaining settings. The properties wrap
 * private fields that Unity serializes, and Buffs returns a new list on each read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.elroria.gameEntity.vos.balancing.items;
using UnityEngine;

namespace com.elroria.actionRTS.entities.serializable.vos
{
	/// <summary>
	/// A property definition: default value, buffs, and optional formula or interval property.
	/// </summary>
	[Serializable]
	public class PropertyItemNodeVO : ItemNodeVO, IItemNodeVO, IPropertyItemNodeVO
	{
		/// <summary>
		/// Public for Unity serialization. Add or remove buffs here, not through Buffs.
		/// </summary>
		public List<BuffNodeVO> _buffs = new List<BuffNodeVO>();

		[SerializeField]
		private bool buffable;

		[SerializeField]
		private bool constant;

		/// <summary>
		/// DefaultValue is a double while HardCurrencyExchangeRate is a float; each is copied
		/// without conversion.
		/// </summary>
		[SerializeField]
		private double defaultValue;

		/// <summary>
		/// Only the id is stored; the interval property itself is neither copied nor resolved.
		/// </summary>
		[SerializeField]
		private int intervalPropertyId;

		[SerializeField]
		private float hardCurrencyExchangeRate;

		[SerializeField]
		private string visibilityList;

		[SerializeField]
		private string formula;

		public PropertyItemNodeVO()
		{
		}

		public PropertyItemNodeVO(IPropertyItemNodeVO original) : base(original)
		{
			// Buffs is read once into a local, and a null list throws when Count is read.
			List<IBuffNodeVO> buffs = original.Buffs;
			for (int i = 0; i < buffs.Count; i++)
			{
				_buffs.Add(new BuffNodeVO(buffs[i]));
			}
			Buffable = original.Buffable;
			Constant = original.Constant;
			DefaultValue = original.DefaultValue;
			IntervalPropertyID = original.IntervalPropertyID;
			HardCurrencyExchangeRate = original.HardCurrencyExchangeRate;
			// VisibilityList and Formula are kept as raw strings; nothing here parses them.
			VisibilityList = original.VisibilityList;
			Formula = original.Formula;
		}

		public List<IBuffNodeVO> Buffs
		{
			get { return _buffs.Cast<IBuffNodeVO>().ToList(); }
		}

		public bool Buffable
		{
			get { return buffable; }
			set { buffable = value; }
		}

		public bool Constant
		{
			get { return constant; }
			set { constant = value; }
		}

		public double DefaultValue
		{
			get { return defaultValue; }
			set { defaultValue = value; }
		}

		public int IntervalPropertyID
		{
			get { return intervalPropertyId; }
			set { intervalPropertyId = value; }
		}

		public float HardCurrencyExchangeRate
		{
			get { return hardCurrencyExchangeRate; }
			set { hardCurrencyExchangeRate = value; }
		}

		public string VisibilityList
		{
			get { return visibilityList; }
			set { visibilityList = value; }
		}

		public string Formula
		{
			get { return formula; }
			set { formula = value; }
		}
	}
}
