/*
 * Balancing node grouping prime days, whose only member is the read-only Primedays list.
 */
using com.elroria.gameEntity.vos.balancing.items;
using System.Collections.Generic;

namespace com.elroria.actionRTS.balancing.gen.vos
{
    public interface IPrimedaysetItemNodeVO : IItemNodeVO
    {
        List<IPrimedayItemNodeVO> Primedays { get; }
    }
}
