/*
 * Loads the icons and images configuration assets in parallel and initializes the reward service
 * once both callbacks have returned. Execute retains the command and issues both requests; each
 * callback stores its result and calls CheckInitAndRelease, which counts down pendingCallbacks. If
 * either asset came back null, Init is skipped but the command is still released.
 */
using com.elroria.actionRTS.configurations;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.assetbundle.assetprovider;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.main.startup.commands
{
	public class RewardsInitCommand : Command
	{
		[Inject]
		public IRewardService RewardService { get; set; }

		private IconsConfiguration iconsConfiguration;
		private ImagesConfiguration imagesConfiguration;
		/// <summary>
		/// Must match the number of GetAsset calls in Execute; it reaches 0 only after both
		/// callbacks, in whichever order they arrive.
		/// </summary>
		private int pendingCallbacks = 2;

		public override void Execute()
		{
			Retain();

			AssetProvider.Instance.GetAsset<IconsConfiguration>("IconsConfiguration", delegate(IconsConfiguration config)
			{
				this.iconsConfiguration = config;
				this.CheckInitAndRelease();
			});

			AssetProvider.Instance.GetAsset<ImagesConfiguration>("ImagesConfiguration", delegate(ImagesConfiguration config)
			{
				this.imagesConfiguration = config;
				this.CheckInitAndRelease();
			});
		}

		/// <summary>
		/// Called by each callback, so it runs twice; only the last call inits (when both configs
		/// are present) and releases.
		/// </summary>
		private void CheckInitAndRelease()
		{
			this.pendingCallbacks--;
			if (this.pendingCallbacks == 0)
			{
				if (this.iconsConfiguration != null && this.imagesConfiguration != null)
				{
					RewardService.Init(this.iconsConfiguration, this.imagesConfiguration);
				}
				this.Release();
			}
		}
	}
}
