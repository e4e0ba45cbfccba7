/*
 * Sets the detected type to PreClient, then calls Fail, which in a StrangeIoC sequence stops the
 * remaining detection steps from running.
 */
using com.elroria.environment.environments;
using com.elroria.environment.environments.enums;
using com.elroria.environment.model;
using com.elroria.ggLog;
using strange.extensions.command.impl;
using strange.extensions.injector;

namespace com.elroria.environment.controller {
	public class DetectPreClientEnvironmentCommand : Command {
		
		[Inject] public IEnvironmentModel EnvironmentModel { private get; set; }
		
		public override void Execute() {
			
			EnvironmentModel.DetectedEnvironment = EnvironmentType.PreClient;
			Fail();
		}
	}
}
