namespace com.elroria.gameEntity.model.items.components
{
    /// <summary>
    /// Computes the value of a formula property from other values.
    /// </summary>
    public abstract class AFormula
    {
        public abstract double Calculate();
    }
}
