using com.elroria.assetbundle.environment.model;
using com.elroria.assetbundle.utils.helpers;

namespace com.elroria.environment.path.patterns {
	/// <summary>
	/// PathPatterns define the way how the final paths to load files from the server are built.
	/// These path-patterns contain path-placeholders like {Platform}, {CdnSubDomain} or {GameTitle} 
	/// which are replaced with environment specific values taken from an <code>IEnvironmentData</code> object.
	/// </summary>
	/// <see cref="IEnvironmentData"/>
	public abstract class AbstractPathPatterns : IPathPatterns {
		
		/// <summary>
		/// Gets the configuration root folder.
		/// </summary>
		/// <value>
		/// The configuration root folder.
		/// </value>
		public string ConfigRootFolder { get; protected set; }
		
		/// <summary>
		/// Gets the server root asset folder.
		/// </summary>
		/// <value>
		/// The server root asset folder.
		/// </value>
		public string ServerAssetRootFolder { get; protected set; }
		
		/// <summary>
		/// Gets the local root asset folder, is either contained within the project (development) or on the device (when on server too).
		/// </summary>
		/// <value>
		/// The local root asset folder.
		/// </value>
		private string localAssetRootFolder = UnityEngine.Application.streamingAssetsPath;
		
		/// <summary>
		/// Defaults to streamingAssetsPath; subclasses overwrite it in their constructors.
		/// </summary>
		public string LocalAssetRootFolder {
			get { return localAssetRootFolder; }
			protected set { localAssetRootFolder = value; }
		}
		
		/// <summary>
		/// Gets the configuration files version file path.
		/// </summary>
		/// <value>
		/// The configuration files version file path.
		/// </value>
		public string ConfigFilesVersionFilePath { get; protected set; }
		
		/// <summary>
		/// Gets the asset files version file path.
		/// </summary>
		/// <value>
		/// The asset files version file path.
		/// </value>
		public string AssetFilesVersionFilePath  { get; protected set; }
		
		/// <summary>
		/// Gets the maintenance file path.
		/// </summary>
		/// <value>
		/// The maintenance file path.
		/// </value>
		public string MaintenanceFilePath  { get; protected set; }
		
		/// <summary>
		/// This default is read inside subclass constructors, which run after field initialisers,
		/// so changing it later does not update paths already combined from it. It is the file
		/// server set by FileServerSettings (GAME_FILE_SERVER) in place of the game's CDN
		/// "{Protocol}{CdnSubDomain}.{Domain}".
		/// </summary>
		private string fileServerPath = FileServerSettings.Root;
		/// <summary>
		/// Gets the configuration file server path.
		/// </summary>
		/// <value>
		/// The configuration file server path.
		/// </value>
		public string FileServerPath {
			get {
				return fileServerPath;
			}
			
			set {
				fileServerPath = value;
			}
		}
		
		/// <summary>
		/// Initializes a new empty instance of the <see cref="com.elroria.environment.path.patterns.AbstractPathPatterns"/> class.
		/// </summary>
		protected AbstractPathPatterns()
		{}
	}
	
	/// <summary>
	/// Path patterns defining paths pointing to a locally installed project on the development device .
	/// </summary>
	public class DevelopmentDevicePathPatterns : DevelopmentUnityEditorPathPatterns {
		
		public DevelopmentDevicePathPatterns() {
			string protocol = string.Empty;
			
			LocalAssetRootFolder = protocol + UnityEngine.Application.streamingAssetsPath;
			
			// Only the asset version path is overridden. The config and maintenance paths are
			// inherited from the editor patterns.
			AssetFilesVersionFilePath = LocalAssetRootFolder + "/version.json";
		}
		
	}
	
	/// <summary>
	/// Path patterns defining paths used during development in Unity inside the project.
	/// </summary>
	public class DevelopmentUnityEditorPathPatterns : AbstractPathPatterns {
		
		public DevelopmentUnityEditorPathPatterns()
		{
			string unityEditorProtocol = "file:///";
			LocalAssetRootFolder = unityEditorProtocol + UnityEngine.Application.dataPath;
			
			ConfigRootFolder = "{Protocol}{CdnSubDomain}.{Domain}/games-config-test";
			ServerAssetRootFolder = "loader";
			// Unlike the live patterns, this path has no {GameVersion} and puts "version" before
			// {GameId}.
			ConfigFilesVersionFilePath = StringHelper.MultiPathCombine(new string[]{ConfigRootFolder, "version/{GameId}/version.json"});
			AssetFilesVersionFilePath = LocalAssetRootFolder + "/AssetBundles/version.json";
			MaintenanceFilePath = "https://files.fileserver.example/games-config/network/status/29/maint.json";
		}
	}
	
	/// <summary>
	/// Path patterns defining paths used on the production system.
	/// </summary>
	public class LivePathPatterns : AbstractPathPatterns {
		
		/// <summary>
		/// Each path starts with FileServerPath, so {Protocol}, {CdnSubDomain} and {Domain} still
		/// have to be filled by PathFactory.
		/// </summary>
		public LivePathPatterns() {
			ConfigRootFolder = "games-config";
			ServerAssetRootFolder = "loader";
			AssetFilesVersionFilePath = StringHelper.MultiPathCombine(new string[]{FileServerPath, ConfigRootFolder, "{GameId}/version/{GameVersion}/version.json"});
			ConfigFilesVersionFilePath = StringHelper.MultiPathCombine(new string[]{FileServerPath, ConfigRootFolder, "{GameId}/version/{GameVersion}/version.json"});
			MaintenanceFilePath = StringHelper.MultiPathCombine(new string[]{FileServerPath, ConfigRootFolder, "network/status/{GameId}/maint.json"});
		}
	}
	
	/// <summary>
	/// Path patterns defining paths used on the preclient system.
	/// </summary>
	public class PreclientPathPatterns : AbstractPathPatterns {
		
		public PreclientPathPatterns() {
			ConfigRootFolder = "games-config-preClient";
			ServerAssetRootFolder = "loader";
			// Unlike the live and QA patterns, the pre-client paths also contain {Platform}.
			AssetFilesVersionFilePath = StringHelper.MultiPathCombine(new string[]{FileServerPath, ConfigRootFolder, "{GameId}/version/{Platform}/{GameVersion}/version.json"});
			ConfigFilesVersionFilePath = StringHelper.MultiPathCombine(new string[]{FileServerPath, ConfigRootFolder, "{GameId}/version/{Platform}/{GameVersion}/version.json"});
			MaintenanceFilePath = StringHelper.MultiPathCombine(new string[]{FileServerPath, ConfigRootFolder, "network/status/{GameId}/maint.json"});
		}
	}
	
	/// <summary>
	/// Path patterns defining paths used on the QA server.
	/// </summary>
	public class QaTestPathPatterns : AbstractPathPatterns {
		
		public QaTestPathPatterns() {
			ConfigRootFolder = "games-config-test";
			ServerAssetRootFolder = "loader";
			AssetFilesVersionFilePath = StringHelper.MultiPathCombine(new string[]{FileServerPath, ConfigRootFolder, "{GameId}/version/{GameVersion}/version.json"});
			ConfigFilesVersionFilePath = StringHelper.MultiPathCombine(new string[]{FileServerPath, ConfigRootFolder, "{GameId}/version/{GameVersion}/version.json"});
			MaintenanceFilePath = StringHelper.MultiPathCombine(new string[]{FileServerPath, ConfigRootFolder, "network/status/{GameId}/maint.json"});
		}
	}
}
