/*
 * Holds the unseen teaching models in a list that is created empty on construction.
 */
using System.Collections.Generic;

namespace com.elroria.actionRTS.teachings.model
{
    public class TeachingsModel
    {
        public List<TeachingModel> UnseenTeachings;

        public TeachingsModel()
        {
            UnseenTeachings = new List<TeachingModel>();
        }
    }
}
