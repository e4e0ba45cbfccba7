/*
 * QA step in the detection sequence. Its Execute is empty, so it leaves the model unchanged and
 * the next step runs.
 */
using com.elroria.environment.environments;
using com.elroria.environment.environments.enums;
using com.elroria.environment.model;
using com.elroria.ggLog;
using strange.extensions.command.impl;
using strange.extensions.injector;

namespace com.elroria.environment.controller {
	public class DetectQaTestEnvironmentCommand :Command {
		
		[Inject] public IEnvironmentModel EnvironmentModel { private get; set; }
		
		public override void Execute() {
		}
	}
}
