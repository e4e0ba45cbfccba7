using com.elroria.gameEntity.model.items.components;
using com.elroria.gameEntity.vos.balancing.items;

namespace com.elroria.gameEntity.model.items
{
    /// <summary>
    /// A property computed by a formula each time it is read; without a formula it keeps its base
    /// value.
    /// </summary>
    public class FormulaPropertyItem : PropertyItem
    {
        public FormulaPropertyItem(IPropertyItemNodeVO propertyNodeVO, AFormula formula) : base(propertyNodeVO)
        {
            Formula = formula;
        }

        public AFormula Formula { get; private set; }

        public override double Value
        {
            get { return Formula != null ? Formula.Calculate() : BaseValue; }
        }
    }
}
