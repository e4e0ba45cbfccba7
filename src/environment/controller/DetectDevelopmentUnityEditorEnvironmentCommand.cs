using com.elroria.environment.environments;
using com.elroria.environment.environments.enums;
using com.elroria.environment.model;
using com.elroria.ggLog;
using strange.extensions.command.impl;
using strange.extensions.injector;
using UnityEngine;

namespace com.elroria.environment.controller {
	public class DetectDevelopmentUnityEditorEnvironmentCommand : Command {
		
		[Inject] public IEnvironmentModel EnvironmentModel { private get; set; }
		
		public override void Execute() {
			
			bool isUnityEditor = false;
			
			// check if this constant is passed in the define list
			#if UNITY_EDITOR
			isUnityEditor = true;
			#endif
			
			if (isUnityEditor)
			{
				EnvironmentModel.DetectedEnvironment = EnvironmentType.DevelopmentUnityEditor;
				Fail();
			}
		}
	}
}
