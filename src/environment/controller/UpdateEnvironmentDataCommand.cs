/*
 * Copies the bound environment's path patterns and network id, plus the device language code, into
 * the shared IEnvironmentData. PathFactory matches {placeholders} against these property names.
 * IEnvironment must already be bound, as SetEnvironmentCommand does.
 */
using com.elroria.assetbundle.locale.model;
using com.elroria.environment.environments;
using com.elroria.environment.path.data;
using strange.extensions.command.impl;
using strange.extensions.injector;

namespace com.elroria.environment.controller {
	
	public class UpdateEnvironmentDataCommand : Command {
		
		[Inject] public IEnvironmentData EnvironmentData { private get; set; }
		[Inject] public ILocaleModel LocaleModel { private get; set; }
		
		public override void Execute()
		{
			IEnvironment environment = injectionBinder.GetInstance<IEnvironment>();
			
			EnvironmentData.GamesConfigRoot = environment.PathPatterns.ConfigRootFolder;
			EnvironmentData.GamesAssetRoot = environment.PathPatterns.ServerAssetRootFolder;
			EnvironmentData.ProjectRoot = environment.PathPatterns.LocalAssetRootFolder;
			EnvironmentData.NetworkId = environment.NetworkId.ToString();
			
			string deviceLang = LocaleModel.DeviceLanguageCode;
			EnvironmentData.LanguageCode = deviceLang;
			EnvironmentData.PelsaliaLanguageCode = deviceLang;
		}
	}
}
