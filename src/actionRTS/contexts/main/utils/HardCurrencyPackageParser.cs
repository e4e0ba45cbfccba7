/*
 * Specializes the generic payment package list parser for hard-currency packages. GetPackage
 * supplies the empty VO that the base class fills, and ParseCustom turns the package's "custom"
 * list into ResourceVO entries.
 */
using com.elroria.actionRTS.contexts.main.vos;
using System;
using System.Collections;
using Core.Payment;
using com.elroria.actionRTS.payment.vos;

namespace com.elroria.actionRTS.contexts.main.utils
{
    public class HardCurrencyPackageParser : PaymentPackageListParser<HardCurrencyPackageVO>
    {
        protected override HardCurrencyPackageVO GetPackage()
        {
            return new HardCurrencyPackageVO();
        }

        protected override void ParseCustom(HardCurrencyPackageVO hardCurrencyPackage, Hashtable table)
        {
            ArrayList customResourcesArrayList = table["custom"] as ArrayList;
            // A missing "custom" key, or a value that is not an ArrayList, yields an empty array
            // instead of null.
            int customResourcesLength = customResourcesArrayList == null ? 0 : customResourcesArrayList.Count;
            hardCurrencyPackage.CustomResources = new ResourceVO[customResourcesLength];

            for (int i = 0; i < customResourcesLength; i++)
            {
                Hashtable subHashtable = customResourcesArrayList[i] as Hashtable;
                // Each "id" is parsed with Int32.Parse, so a non-numeric id throws
                // FormatException, while "amount" is passed on as a string.
                hardCurrencyPackage.CustomResources[i] = new ResourceVO(Int32.Parse(subHashtable["id"] as string), subHashtable["amount"] as string);
            }
        }
    }
}
