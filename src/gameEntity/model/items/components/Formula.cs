using System;
using System.Reflection;

namespace com.elroria.gameEntity.model.items.components
{
    /// <summary>
    /// A balancing formula: a static method whose arguments are the current values of the given
    /// properties, in order. Missing properties count as 0; a missing method gives 0.
    /// </summary>
    public class Formula : AFormula
    {
        private readonly MethodInfo method;
        private readonly Inventory inventory;
        private readonly int[] propertyIds;

        public Formula(MethodInfo method, Inventory inventory, int[] propertyIds)
        {
            this.method = method;
            this.inventory = inventory;
            this.propertyIds = propertyIds;
        }

        public override double Calculate()
        {
            if (method == null)
            {
                return 0;
            }
            ParameterInfo[] parameters = method.GetParameters();
            object[] args = new object[parameters.Length];
            for (int i = 0; i < args.Length; i++)
            {
                double v = i < propertyIds.Length && inventory.HasItem(propertyIds[i]) ? inventory.GetValue(propertyIds[i]) : 0;
                args[i] = Convert.ChangeType(v, parameters[i].ParameterType);
            }
            return Convert.ToDouble(method.Invoke(null, args));
        }
    }
}
