/*
 * Last step of the detection sequence. If no earlier step set a type, the model still holds None
 * and falls back to DevelopmentUnityEditor.
 */
using com.elroria.environment.environments;
using com.elroria.environment.environments.enums;
using com.elroria.environment.model;
using com.elroria.ggLog;
using strange.extensions.command.impl;
using strange.extensions.injector;

namespace com.elroria.environment.controller {
	public class DetectFallbackEnvironmentCommand : Command {
		
		[Inject] public IEnvironmentModel EnvironmentModel { private get; set; }
		
		public override void Execute() {
			
			// Comparing with None keeps any type that an earlier step already chose.
			if (EnvironmentModel.DetectedEnvironment == EnvironmentType.None)
			{
				EnvironmentModel.DetectedEnvironment = EnvironmentType.DevelopmentUnityEditor;
			}
		}
	}
}
