/*
 * Always sets the injected model's current platform to a new Android descriptor, whatever the
 * device is. It then logs that descriptor, which prints as "Name: Android".
 */
using com.elroria.assetbundle.platform.model;
using com.elroria.assetbundle.platform.platforms;
using com.elroria.ggLog;
using strange.extensions.command.impl;

namespace com.elroria.assetbundle.platform.command
{
	public class PlatformDetectionInitCommand : Command
	{
		[Inject]
		public IPlatformModel PlatformModel { get; set; }


		public PlatformDetectionInitCommand()
		{
		}

		public override void Execute()
		{
				PlatformModel.CurrentPlatform = new AndroidPlatform();

			GGLog.Log("Platform: " + PlatformModel.CurrentPlatform, LogMessageType.Device);
		}
	}
}
