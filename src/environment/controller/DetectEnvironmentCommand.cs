/*
 * Builds a one-shot command sequence that works out which environment the app runs in, then fires
 * it. Steps run in the listed order until one calls Fail. The fallback step comes last and changes
 * the type only if no earlier step set one.
 */
using com.elroria.environment.environments;
using com.elroria.environment.environments.enums;
using com.elroria.environment.path.data;
using com.elroria.environment.path.model;
using com.elroria.environment.signal;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.api;

namespace com.elroria.environment.controller {
	public class DetectEnvironmentCommand : Command {
		
		ICommandBinding initializationBinding;
		
		public override void Execute() {
			
			// Once removes the binding after its first dispatch, and InSequence runs the steps one
			// after another, so the order of the To calls below is the detection priority.
			initializationBinding = commandBinder.Bind<EnvironmentDetectedSignal>().InSequence().Once();
			initializationBinding.To<DetectQaTestEnvironmentCommand>();
			initializationBinding.To<DetectPreClientEnvironmentCommand>();
			initializationBinding.To<DetectLiveEnvironmentCommand>();
			initializationBinding.To<DetectDevelopmentDeviceEnvironmentCommand>();
			initializationBinding.To<DetectDevelopmentUnityEditorEnvironmentCommand>();
			initializationBinding.To<DetectFallbackEnvironmentCommand>();
			injectionBinder.GetInstance<EnvironmentDetectedSignal>().Dispatch();
		}
	}
}
