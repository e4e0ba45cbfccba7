/*
 * One cost entry: a resource ID, a type string and a long amount.
 */
using System;

namespace com.elroria.gameEntity.vos.balancing.cost
{
    public interface ICostNodeVO
    {
        int ResourceId { get; set; }
        string Type { get; set;}
        long Amount { get; set; }
    }
}
