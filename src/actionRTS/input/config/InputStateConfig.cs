using System.Collections.Generic;
using com.elroria.actionRTS.input.enums;

namespace com.elroria.actionRTS.input.config
{
    /// <summary>
    /// Which action sets each input state enables: Disabled none, CameraOnly the camera controls,
    /// PlayerDefault the camera and the player controls (camera handlers run first).
    /// </summary>
    public static class InputStateConfig
    {
        private static Dictionary<InputManagerState, ActionSet[]> actionSets;

        public static void Init()
        {
            if (actionSets != null)
            {
                return;
            }

            actionSets = new Dictionary<InputManagerState, ActionSet[]>
            {
                { InputManagerState.Disabled, new ActionSet[0] },
                { InputManagerState.CameraOnly, new[] { ActionSet.CameraControlDefault } },
                { InputManagerState.PlayerDefault, new[] { ActionSet.CameraControlDefault, ActionSet.PlayerControlDefault } }
            };
        }

        /// <summary>
        /// An unknown state enables nothing.
        /// </summary>
        public static ActionSet[] GetActionSets(InputManagerState state)
        {
            Init();
            ActionSet[] sets;
            return actionSets.TryGetValue(state, out sets) ? sets : new ActionSet[0];
        }
    }
}
