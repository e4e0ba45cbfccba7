/*
 * Contract for the teachings service: a game event passed to GameEventTriggered returns a
 * TeachingModel, StartTeaching expands that model into navigation steps, and each finished step is
 * reported back through StepFinished.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.navigation.model.param;
using com.elroria.actionRTS.teachings.enums;
using com.elroria.actionRTS.teachings.model;

namespace com.elroria.actionRTS.teachings.controller.services
{
    public interface ITeachingsService
    {
        void Init();
        TeachingModel GameEventTriggered(TeachingGameEvent evt);
        List<NavigationStepModel> StartTeaching(TeachingModel teachingModel);
        void StepFinished(NavigationStepModel step);
        void ClearCurrentTeaching();
        bool HaveSeenTeaching(int teachingID);
        /// <summary>
        /// SetFlags takes a whole int of flags at once, while HasFlag tests a single flag value.
        /// </summary>
        void SetFlags(int flags);
        bool HasFlag(int flag);
        bool HasActiveTeaching();
        bool HasActiveBlockerTeaching();
        int GetCurrentTeachingId();
    }
}
