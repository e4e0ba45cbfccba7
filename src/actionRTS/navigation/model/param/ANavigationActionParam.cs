using com.elroria.actionRTS.navigation.enums;

namespace com.elroria.actionRTS.navigation.model.param
{
    /// <summary>
    /// Base for action parameters; each subclass fixes its Type, which decides how the action is
    /// handled.
    /// </summary>
    public abstract class ANavigationActionParam : INavigationActionParam
    {

        public abstract NavigationActionType Type { get; }

        /// <summary>
        /// Instructs the WaitForNavigationActionCommand to wait for this action
        /// to be finished by its respective command.
        /// </summary>
        public bool WaitUntilActionIsFinished { get; set; }

        /// <summary>
        /// Protected so only subclasses can create params; waiting is on unless a caller turns it
        /// off.
        /// </summary>
        protected ANavigationActionParam()
        {
            // By default this is set to true. In most cases you'll want to wait for the action
            WaitUntilActionIsFinished = true;
        }
    }
}
