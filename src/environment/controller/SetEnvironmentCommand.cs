/*
 * Turns the detected environment type into its registered IEnvironment and binds it for injection
 * across contexts. It also fills the shared environment data with the environment's CDN subdomain
 * and the current platform's asset-bundle folder name. A type must already be in the model and
 * registered there, or the lookup throws.
 */
using com.elroria.assetbundle.platform.model;
using com.elroria.environment.environments;
using com.elroria.environment.model;
using com.elroria.environment.path.data;
using com.elroria.environment.path.model;
using com.elroria.ggLog;
using strange.extensions.command.impl;
using strange.extensions.injector;

namespace com.elroria.environment.controller {
	
	public class SetEnvironmentCommand : Command {
		
		[Inject] public IEnvironmentModel EnvironmentModel { private get; set; }
		[Inject] public IEnvironmentPathModel EnvironmentPathModel { private get; set; }
		[Inject] public IEnvironmentData EnvironmentData { private get; set; }
		[Inject] public IPlatformModel PlatformModel { private get; set; }
		
		IEnvironment detectedEnvironment;
		
		public override void Execute() {
			
			GGLog.Log(UnityEngine.LogType.Log, "Set environment: " + EnvironmentModel.DetectedEnvironment, LogMessageType.Preferences);
			
			detectedEnvironment = EnvironmentModel.GetEnvironmentByType(EnvironmentModel.DetectedEnvironment);
			// As a cross-context singleton, every later request for IEnvironment in any context
			// gets this same instance.
			injectionBinder.Bind<IEnvironment>().To(detectedEnvironment).ToSingleton().CrossContext();
			EnvironmentPathModel.Environment = detectedEnvironment;
			
			UpdateEnvironmentData();
		}

		private void UpdateEnvironmentData ()
		{
			// Reads back the instance bound in Execute, so it must run after that binding.
			EnvironmentData.CdnSubDomain = injectionBinder.GetInstance<IEnvironment>().CdnSubdomain;
			EnvironmentData.Platform = PlatformModel.CurrentPlatform.AssetBundleFolderName;
		}
	}
}
