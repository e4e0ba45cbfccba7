/*
 * Looks up client-side formulas by name. The switch has only a default case, so GetFormula returns
 * null for every name and inventory.
 */
using com.elroria.gameEntity.model.items;
using com.elroria.gameEntity.model.items.components;
using System.Collections.Generic;

namespace com.elroria.actionRTS.entities.utils
{
    public static class ClientFormulaProvider
    {
        private const string HeroFoodConsumption = "calculateAreaFoodConsumption";
        static Dictionary<string, int> aod;
        
        
        public static AFormula GetFormula(string name, Inventory inventory)
        {
            switch (name)
            {
                default:
                    return null;
            }
        }
    }
}
