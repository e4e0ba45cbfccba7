/*
 * A saga map chapter with its ID, asset name and levels; the constructor starts the level list
 * empty so it is never null on a new instance.
 */
using System.Collections.Generic;

namespace com.elroria.actionRTS.contexts.main.model.sagaMap
{    
    public class SagaMapChapterModel
    {
        public SagaMapChapterModel()
        {
            this.SagaMapLevels = new List<SagaMapLevelModel>();
        }

        public int ID { get; set; }
        public string AssetName { get; set; }
        public List<SagaMapLevelModel> SagaMapLevels { get; set; }
    }
}
