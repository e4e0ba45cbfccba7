/*
 * Plain data holders for Tune: an item with a name, optional price, quantity and revenue, five
 * free-text attributes, and a location of altitude, latitude and longitude.
 */
using UnityEngine;

namespace TuneSDK
{
    public struct TuneItem
    {
        public string name;
        public double? unitPrice;
        public int? quantity;
        public double? revenue;

        public string attribute1;
        public string attribute2;
        public string attribute3;
        public string attribute4;
        public string attribute5;

		/// <summary>
		/// A struct constructor must assign every field, so all optional values and attributes
		/// start as null and only the name is given.
		/// </summary>
		public TuneItem(string name)
		{
			this.name = name;
			unitPrice = null;
			quantity = null;
			revenue = null;
			attribute1 = null;
			attribute2 = null;
			attribute3 = null;
			attribute4 = null;
			attribute5 = null;
		}
    }

	public class TuneLocation
	{
        public double altitude;
        public double latitude;
        public double longitude;
	}
}
