/*
 * Balancing node that ties a level bracket id and an event id to that bracket's list of point
 * event steps.
 */
using com.elroria.gameEntity.vos.balancing.items;
using System;
using System.Collections.Generic;

namespace com.elroria.actionRTS.balancing.gen.vos
{
    public interface IPointeventbracketItemNodeVO : IItemNodeVO
    {
        List<IPointeventstepItemNodeVO> Pointeventsteps { get; }  

        Int32 LevelBracketId { get; set; }  

        Int32 EventId { get; set; }  
    }
}
