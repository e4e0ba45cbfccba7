/*
 * Base item node with an ID and name, extended by the buff, property and mask nodes.
 */
using System;

namespace com.elroria.gameEntity.vos.balancing.items
{
    public interface IItemNodeVO
    {
        int Id { get; set; }
        String Name { get; set; }
    }
}
