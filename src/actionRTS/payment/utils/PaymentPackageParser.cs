/*
 * Turns a JSON array of shop packages into PaymentPackageVO objects. ParseJSON walks the decoded
 * list and reads identifiers, hard-currency amounts and the bonus from each object entry. It hands
 * the nested "custom" list and "additional" object to the two private helpers, which return their
 * results through out parameters. The result array has one slot per list entry, in list order.
 */
using System.Collections;

using paymentVos = com.elroria.actionRTS.payment.vos;

namespace com.elroria.actionRTS.payment.utils
{
	public class PaymentPackageParser
	{
		/// <summary>
		/// JSON keys read from each decoded package object.
		/// </summary>
		private static readonly string PRODUCT_ID = "packageName";
		private static readonly string PRODUCT_ID_ORIGINAL = "basePackageName";
		private static readonly string CUSTOM_RESOURCES = "custom";
		private static readonly string CUSTOM_ID = "id";
		private static readonly string CUSTOM_AMOUNT = "amount";
		private static readonly string HARD_CURRENCY = "currency2";
		private static readonly string HARD_CURRENCY_ORIGINAL = "currency2_regular";
		private static readonly string BONUS = "bonusInPercent";
		private static readonly string ADDITIONAL_DATA = "additional";
		private static readonly string CURRENCY = "currency";
		private static readonly string PRICE = "price";
		
		public PaymentPackageParser ()
		{
		}
		
		public void ParseJSON (
			string json,
			out paymentVos.PaymentPackageVO[] packages)
		{
			ArrayList elements = JSON.JsonDecode (json) as ArrayList;
			
			int len = elements.Count;
			// The array is sized from the whole list, so an entry that is not an object leaves a
			// null slot at its index instead of shifting later packages.
			packages = new paymentVos.PaymentPackageVO[len];
			
			for (int i = 0; i < len; i++) 
			{
				Hashtable hash = elements [i] as Hashtable;
				
				if (null == hash) 
					continue;
				
				string productId = hash [PRODUCT_ID] as string;
				string productIdOriginal = hash [PRODUCT_ID_ORIGINAL] as string;
				// Currency amounts arrive as strings and are parsed here, while the bonus is
				// unboxed straight from the decoded value.
				int hardCurrency = int.Parse (hash [HARD_CURRENCY] as string);
				int hardCurrencyOriginal = int.Parse (hash [HARD_CURRENCY_ORIGINAL] as string);
				int bonus = (int)hash [BONUS];
				
				paymentVos.ResourceVO[] customResources;
				ParseCustomResources (
					hash [CUSTOM_RESOURCES] as ArrayList,
					out customResources);	
				
				int price;
				string currency;
				ParseAdditionalData (
					hash [ADDITIONAL_DATA] as Hashtable,
					out price,
					out currency);
				
				// A missing basePackageName makes the original identifier equal the current one.
				packages [i] = new paymentVos.PaymentPackageVO (
					productId,
					productIdOriginal == null ? productId : productIdOriginal,
					hardCurrency,
					hardCurrencyOriginal,
					price,
					currency,
					bonus,
					customResources);
			}
		}
		
		private void ParseAdditionalData (
			Hashtable additional,
			out int price,
			out string currency)
		{
			price = int.Parse (additional [PRICE] as string);
			currency = additional [CURRENCY] as string;
		}
		
		private void ParseCustomResources (
			ArrayList customList,
			out paymentVos.ResourceVO[] customResources)
		{
			// A missing custom list yields an empty array rather than null; two entries give two
			// ResourceVO, each with its id parsed to int and its amount passed on as a string.
			int len = customList == null ? 0 : customList.Count;
			customResources = new paymentVos.ResourceVO[len];
			
			for (int i = 0; i < len; i++) 
			{
				Hashtable hash = customList [i] as Hashtable;
				customResources [i] = new paymentVos.ResourceVO (
					int.Parse (hash [CUSTOM_ID] as string),
					hash [CUSTOM_AMOUNT] as string);
			}
		}
	}
}
