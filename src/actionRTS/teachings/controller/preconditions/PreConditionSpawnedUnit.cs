/*
 * Precondition that passes when the gameplay context is running and its battle service reports at
 * least one player unit spawned.
 */
using com.elroria.actionRTS.contexts.gameplay.controller.services;
using com.elroria.actionRTS.contexts.gameplay.startup;
using strange.framework.api;

namespace com.elroria.actionRTS.teachings.controller.preconditions
{
    public class PreConditionSpawnedUnit : IPreConditionValidator
    {
        public PreConditionSpawnedUnit()
        {
            Target = null;
        }

        public object Target { get; private set; }

        public bool Validate()
        {
            // The battle service is resolved from the gameplay context's injection binder on each
            // call. Outside gameplay, with no entry point instance or a context of another type,
            // the check fails.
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
            // Counterpart of PreConditionNoSpawnedUnit.
            return battleService.GetPlayerUnitsSpawnedCount() > 0;
        }
    }
}
