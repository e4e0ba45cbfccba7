/*
 * Precondition that passes when the gameplay context is running and its battle service reports
 * zero player units spawned.
 */
using com.elroria.actionRTS.contexts.gameplay.controller.services;
using com.elroria.actionRTS.contexts.gameplay.startup;
using strange.framework.api;

namespace com.elroria.actionRTS.teachings.controller.preconditions
{
    public class PreConditionNoSpawnedUnit : IPreConditionValidator
    {
        public PreConditionNoSpawnedUnit()
        {
            Target = null;
        }

        public object Target { get; private set; }

        public bool Validate()
        {
            // The battle service is fetched from the gameplay context's injection binder instead
            // of being passed in. The check fails outside gameplay, when there is no entry point
            // instance or its context is not a GameplayContext.
            var context = GameplayContextEntryPoint.Instance;
            if (context == null)
            {
                return false;
            }

            var gameplayContext = context.context as global::com.elroria.actionRTS.contexts.gameplay.GameplayContext;
            if (gameplayContext == null)
            {
                return false;
            }
            IBattleService battleService = gameplayContext.injectionBinder.GetInstance<IBattleService>();
            // Opposite of PreConditionSpawnedUnit, except that both return false outside gameplay.
            return battleService.GetPlayerUnitsSpawnedCount() == 0;
        }
    }
}
