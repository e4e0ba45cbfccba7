using com.elroria.gameEntity.vos.balancing.items;
using System;
using System.Collections.Generic;

namespace com.elroria.actionRTS.balancing.gen.vos
{
    /// <summary>
    /// A level of the saga map with its difficulties; Type and AllowedUnitType are strings.
    /// </summary>
    public interface ISagamaplevelItemNodeVO : IItemNodeVO
    {
        List<ISagamapleveldifficultyItemNodeVO> Difficultys { get; }

        Int32 SagaMapChapterId { get; set; }

        String Type { get; set; }

        Int32 RequiredSagaMapLevelId { get; set; }

        String AllowedUnitType { get; set; }

        Int32 AllowedUnitAmount { get; set; }

        String SettingName { get; set; }

        Int32 LevelNumber { get; set; }

        Int32 SubLevelNumber { get; set; }
    }
}
