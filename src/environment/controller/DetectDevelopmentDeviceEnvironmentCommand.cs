/*
 * Detection step for the development-device case. Execute is empty, so it never sets the detected
 * type, and the sequence moves on to the next step.
 */
using com.elroria.environment.environments;
using com.elroria.environment.environments.enums;
using com.elroria.environment.model;
using com.elroria.ggLog;
using strange.extensions.command.impl;
using strange.extensions.injector;
using UnityEngine;

namespace com.elroria.environment.controller {
	public class DetectDevelopmentDeviceEnvironmentCommand : Command {
		
		[Inject] public IEnvironmentModel EnvironmentModel { private get; set; }
		
		public override void Execute() {
		}
	}
}
