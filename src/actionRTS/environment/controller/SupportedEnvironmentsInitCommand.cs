/*
 * Registers one instance of each of the five environment implementations in the environment model,
 * keyed by EnvironmentType. It runs first in the initialization sequence so that detection has
 * candidates to pick from.
 */
using com.elroria.actionRTS.environment.impl;
using com.elroria.environment.environments.enums;
using com.elroria.environment.model;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.environment.controller
{
    public class SupportedEnvironmentsInitCommand : Command
    {
        [Inject]
        public IEnvironmentModel EnvironmentModel { get; set; }

        public override void Execute()
        {
            // Each registration creates a new environment object, which in turn builds its own
            // path patterns instance.
            EnvironmentModel.RegisterEnvironment(EnvironmentType.Live, new LiveEnvironment()); 
            EnvironmentModel.RegisterEnvironment(EnvironmentType.QaTest, new QAEnvironment()); 
            EnvironmentModel.RegisterEnvironment(EnvironmentType.DevelopmentUnityEditor, new DevelopmentUnityEditorEnvironment());
            EnvironmentModel.RegisterEnvironment(EnvironmentType.PreClient, new PreClientEnvironment());
            EnvironmentModel.RegisterEnvironment(EnvironmentType.DevelopmentDevice, new DevelopmentDeviceEnvironment());
        }
    }
}
