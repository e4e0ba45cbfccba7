using System;
using com.elroria.gameEntity.vos.balancing;
using UnityEngine;

namespace com.elroria.actionRTS.entities.serializable.vos
{
	/// <summary>
	/// Version and date of a balancing file.
	/// </summary>
	[Serializable]
	public class VersionInfoVO : IVersionInfoVO
	{
		[SerializeField]
		private string version;

		[SerializeField]
		private string date;

		public VersionInfoVO()
		{
		}

		/// <summary>
		/// A null original leaves both values null, so a file without version info still copies.
		/// </summary>
		public VersionInfoVO(IVersionInfoVO original)
		{
			if (original == null)
			{
				return;
			}
			Version = original.Version;
			Date = original.Date;
		}

		public string Version
		{
			get { return version; }
			set { version = value; }
		}

		public string Date
		{
			get { return date; }
			set { date = value; }
		}
	}
}
