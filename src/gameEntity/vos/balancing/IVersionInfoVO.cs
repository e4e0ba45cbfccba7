/*
 * Version and date strings, both settable, for balancing data.
 */
using System;
namespace com.elroria.gameEntity.vos.balancing
{
    public interface IVersionInfoVO
    {
        string Version { get; set; }
        string Date { get; set; }
    }
}
