/*
 * Root of the saga map, holding its chapters; the constructor starts with an empty chapter list.
 */
using System.Collections.Generic;

namespace com.elroria.actionRTS.contexts.main.model.sagaMap
{	
	public class SagaMapModel
	{
        public SagaMapModel()
        {
            this.SagaMapChapters = new List<SagaMapChapterModel>();
        }

        public List<SagaMapChapterModel> SagaMapChapters { get; set; }
	}
}
