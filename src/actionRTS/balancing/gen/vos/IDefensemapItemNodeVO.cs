/*
 * Balancing node whose only member is the MapId of a defense map.
 */
using com.elroria.gameEntity.vos.balancing.items;
using System;

namespace com.elroria.actionRTS.balancing.gen.vos
{
    public interface IDefensemapItemNodeVO : IItemNodeVO
    {
        Int32 MapId { get; set; }  
    }
}
