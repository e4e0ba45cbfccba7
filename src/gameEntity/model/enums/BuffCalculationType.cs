namespace com.elroria.gameEntity.model.enums
{
    /// <summary>
    /// Where a buff enters the value calculation; the numbers are Buff.CalculationPosition (see
    /// BuffHelper.CalcBuffs).
    /// </summary>
    public enum BuffCalculationType
    {
        Plain = 0,
        FactorMultiplication = 1,
        FactorAddition = 2,
        OnTop = 3
    }
}
