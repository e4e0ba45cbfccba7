/*
 * Builds formula objects for inventory properties by name. A concrete provider gets the first
 * chance. Failing that, a registered definition is turned into a Formula over its MethodInfo, the
 * inventory and its parameters' property IDs.
 */
using System.Collections.Generic;
using System.Reflection;

using UnityEngine;
using com.elroria.gameEntity.model.items;
using com.elroria.gameEntity.model.items.components;
using com.elroria.gameEntity.vos.balancing.formulas;
using com.elroria.ggLog;

namespace com.elroria.gameEntity.entities.factories
{
    public abstract class AFormulaFactory
    {
        protected readonly Dictionary<string, IFormulaVO> formulas;

		public abstract MethodInfo GetMethod(string formulaName);
		public abstract AFormula GetFormulaFromProvider(string formulaName, Inventory inventory);

		protected AFormulaFactory()
        {
            formulas = new Dictionary<string, IFormulaVO>();
        }

        public void AddFormula(IFormulaVO formula)
        {
            // Registering a name that already exists replaces the earlier definition.
            formulas[formula.FormulaName] = formula;
        }

        public AFormula Create(Inventory inventory, string formulaName)
        {
	        AFormula f = GetFormulaFromProvider(formulaName, inventory);
			if(f == null)
			{
				IFormulaVO formula;
				if (formulas.TryGetValue(formulaName, out formula))
				{
					MethodInfo method = GetMethod(formulaName);
					int parametersCount = formula.Parameters.Count;
					// Parameter order is kept, so the i-th entry is the property ID feeding the
					// method's i-th input.
					int[] formulaPropertyValues = new int[parametersCount];
					for (int i = 0; i < parametersCount; i++)
					{
						formulaPropertyValues[i] = formula.Parameters[i].PropertyID;
					}

					f = new Formula(method, inventory, formulaPropertyValues);
					return f;
				}
				// Neither the provider nor the registry knows the name, so a warning is logged and
				// null is returned.
				GGLog.Log(LogType.Warning, "No formula found for " + formulaName, LogMessageType.Balancing);			
			}
			return f;
        }
    }
}
