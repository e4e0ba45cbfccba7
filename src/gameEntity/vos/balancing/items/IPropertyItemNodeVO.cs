/*
 * Property item node: default value, buffable and constant flags, its buffs, an interval property
 * ID, a hard currency exchange rate, a visibility list and a formula.
 */
using System.Collections.Generic;

namespace com.elroria.gameEntity.vos.balancing.items
{
    public interface IPropertyItemNodeVO : IItemNodeVO
    {
        bool Buffable { get; set; }
        List<IBuffNodeVO> Buffs { get; }
        bool Constant { get; set; }
        double DefaultValue { get; set; }
        int IntervalPropertyID { get; set; }
        float HardCurrencyExchangeRate { get; set; }
        string VisibilityList { get; set; }
        string Formula { get; set; }
    }
}
