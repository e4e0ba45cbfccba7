using System;

namespace com.elroria.network.worldassignment.vos
{
    /// <summary>
    /// Immutable server instance value object. Contains binary instance information to connect to.
	/// Use "ZoneId" (zid) to connect to, not name (zone_name)
    /// </summary>
    [Serializable]
	public struct ServerInstanceVO
	{
        /// <summary>
        /// ZoneId alone defines identity and initialization.
        /// </summary>
        public int ZoneId;
		public string Name;
        public string Address;
        public int Instance;
        public int Port;
		public string Zone;	
		public int InstanceCountId;
		public string InstanceLocaId;
		
		public override string ToString()
		{
			return "Server: " + Name + "\nAddress: " + Address + "\nInstance: " + Instance + "\nZone: " + Zone +
				"\nZoneId: " + ZoneId + "\nPort: " + Port;
		}
		
		//----------------------------------------------
		// Equality checks
		//----------------------------------------------

		public bool IsInitialized
		{
			// A default struct has ZoneId 0, so it counts as uninitialized.
			get { return ZoneId != 0; }
		}

		public override bool Equals(object obj)
		{
			// Servers with the same ZoneId but other addresses or ports compare equal.
			return obj is ServerInstanceVO && (ServerInstanceVO)obj == this;
        }

		public override int GetHashCode()
		{
			// Consistent with == because both use only ZoneId.
			return ZoneId;
		}

		public static bool operator ==(ServerInstanceVO x, ServerInstanceVO y) 
		{
			return x.ZoneId == y.ZoneId;
		}

		public static bool operator !=(ServerInstanceVO x, ServerInstanceVO y)
		{
			return x.ZoneId != y.ZoneId;
		}
		
	}
}
