/*
 * Action parameter reporting NavigationActionType.LoadScene, carrying the target scene and a
 * per-instance dictionary of scene parameters.
 */
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.navigation.enums;
using System.Collections.Generic;

namespace com.elroria.actionRTS.navigation.model.param
{
    public class NavigationActionParam_LoadScene : ANavigationActionParam
    {
        public SceneEnum Scene { get; set; }
        /// <summary>
        /// Created non-null for each instance, so callers can add entries without allocating it.
        /// </summary>
        public Dictionary<string, object> SceneParams = new Dictionary<string, object>();

        public override NavigationActionType Type
        {
            get { return NavigationActionType.LoadScene; }
        }
    }
}
