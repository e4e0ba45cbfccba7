/*
 * Contract that loads teaching models, taking a list of teaching IDs to leave out.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.teachings.model;

namespace com.elroria.actionRTS.teachings.controller.utils
{
    public interface ITeachingsLoader
    {
        List<TeachingModel> LoadTeachings(List<int> idsToSkip);
    }
}
