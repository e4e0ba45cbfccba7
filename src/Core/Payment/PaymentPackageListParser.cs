using System;
using System.Collections;
using System.Globalization;
using Newtonsoft.Json.Linq;

namespace Core.Payment
{
	/// <summary>
	/// Turns the server's package list JSON (an array of package objects) into packages of type
	/// T. Per package it reads "packageName", "basePackageName", "currency2",
	/// "currency2_regular", "bonusInPercent" and "additional": {"price", "currency"}, and then
	/// hands the whole object (Hashtable/ArrayList form) to ParseCustom for game fields.
	/// Numbers may come as JSON numbers or as strings.
	/// </summary>
	public abstract class PaymentPackageListParser<T> : IPplParser where T : GamePaymentPackage
	{
		public IGamePaymentPackage[] Parse(string json)
		{
			ArrayList list = ToPlain(JToken.Parse(json)) as ArrayList;
			if (list == null)
				throw new FormatException("Package list is not a JSON array");
			return Parse(list.ToArray());
		}

		public IGamePaymentPackage[] Parse(object[] objects)
		{
			ArrayList packages = new ArrayList();
			for (int i = 0; i < objects.Length; i++)
			{
				Hashtable table = objects[i] as Hashtable;
				if (table == null)
					continue;
				T package = GetPackage();
				package.ProductIdentifier = table["packageName"] as string;
				package.ProductIdentifierOriginal = (table["basePackageName"] as string) ?? package.ProductIdentifier;
				package.HardCurrency = ToInt(table["currency2"]);
				package.HardCurrencyOriginal = table.ContainsKey("currency2_regular") ? ToInt(table["currency2_regular"]) : package.HardCurrency;
				package.BonusInPercent = ToInt(table["bonusInPercent"]);
				Hashtable additional = table["additional"] as Hashtable;
				if (additional != null)
				{
					package.Price = ToInt(additional["price"]);
					package.Currency = additional["currency"] as string;
				}
				package.PackagePosition = i;
				ParseCustom(package, table);
				packages.Add(package);
			}
			return (IGamePaymentPackage[])packages.ToArray(typeof(IGamePaymentPackage));
		}

		protected abstract T GetPackage();

		protected virtual void ParseCustom(T package, Hashtable table)
		{
		}

		protected static int ToInt(object value)
		{
			if (value == null)
				return 0;
			string text = value as string;
			if (text != null)
			{
				int parsed;
				return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out parsed) ? parsed : 0;
			}
			return Convert.ToInt32(value, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// JSON objects become Hashtables, arrays ArrayLists, integers ints (longs when too big),
		/// other values their plain .NET form.
		/// </summary>
		private static object ToPlain(JToken token)
		{
			switch (token.Type)
			{
				case JTokenType.Object:
					Hashtable table = new Hashtable();
					foreach (JProperty property in ((JObject)token).Properties())
						table[property.Name] = ToPlain(property.Value);
					return table;
				case JTokenType.Array:
					ArrayList list = new ArrayList();
					foreach (JToken item in (JArray)token)
						list.Add(ToPlain(item));
					return list;
				case JTokenType.Integer:
					long number = token.Value<long>();
					return number >= int.MinValue && number <= int.MaxValue ? (object)(int)number : number;
				case JTokenType.Null:
				case JTokenType.Undefined:
					return null;
				default:
					return ((JValue)token).Value;
			}
		}
	}
}
