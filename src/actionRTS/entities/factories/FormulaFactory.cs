/*
 * Resolves formulas for the entity system in two ways: by name via reflection on FormulaImpl, or
 * through ClientFormulaProvider, which returns null for every name.
 */
using com.elroria.actionRTS.balancing.gen;
using com.elroria.actionRTS.entities.utils;
using com.elroria.gameEntity.entities.factories;
using com.elroria.gameEntity.model.items;
using com.elroria.gameEntity.model.items.components;
using System.Reflection;

namespace com.elroria.actionRTS.entities.factories
{
    public class FormulaFactory : AFormulaFactory
    {
        public override MethodInfo GetMethod(string formulaName)
        {
            var classType = typeof(FormulaImpl);
            // Finds only a public method with exactly that name, and yields null when FormulaImpl
            // has none.
            MethodInfo methodInfo = classType.GetMethod(formulaName);

            return methodInfo;
        }

        public override AFormula GetFormulaFromProvider(string formulaName, Inventory inventory)
        {
            return ClientFormulaProvider.GetFormula(formulaName, inventory);
        }
    }
}
