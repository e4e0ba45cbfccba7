using System;
using com.elroria.gameEntity.vos.balancing.items;
using com.elroria.gameEntity.vos.balancing.masks;
using UnityEngine;

namespace com.elroria.actionRTS.entities.serializable.vos
{
	/// <summary>
	/// An id mask such as "1150XXXXX": digits must match, each X matches any digit.
	/// </summary>
	[Serializable]
	public class MaskItemNodeVO : ItemNodeVO, IItemNodeVO, IMaskItemNodeVO
	{
		[SerializeField]
		private string mask;

		public MaskItemNodeVO()
		{
		}

		public MaskItemNodeVO(IMaskItemNodeVO original) : base(original)
		{
			Mask = original.Mask;
		}

		public string Mask
		{
			get { return mask; }
			set { mask = value; }
		}

		/// <summary>
		/// The digits before the first X, so "1150XXXXX" gives 1150; 0 when the mask starts with X
		/// or is empty.
		/// </summary>
		public int IDPrefix
		{
			get
			{
				if (string.IsNullOrEmpty(mask))
				{
					return 0;
				}
				int x = mask.IndexOf('X');
				string prefix = x < 0 ? mask : mask.Substring(0, x);
				int value;
				return int.TryParse(prefix, out value) ? value : 0;
			}
		}
	}
}
