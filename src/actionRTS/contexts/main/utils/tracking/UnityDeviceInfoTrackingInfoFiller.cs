/*
 * Fills a device information event with account, language, platform and hardware values from
 * DeviceInfoModel, Android identifiers from MarketingUtil, ping ids and zone, and free disk space.
 * The MarketingUtil reads call into the Android Java runtime when evaluated, so this method makes
 * those calls each time it runs. Everything else is copied from injected models that must be set
 * before AddTrackingInfo.
 */
using com.elroria.actionRTS.dao;
using com.elroria.actionRTS.utils.helpers;
using com.elroria.actionRTS.contexts.main.services;
using com.elroria.network.model;
using com.elroria.environment.environments;
using com.elroria.Tracking.utils;
using UnityEngine;
using com.elroria.actionRTS.contexts.main.model;
using Elroria.Core.Tracking;

namespace com.elroria.actionRTS.contexts.main.utils.tracking
{
    public class UnityDeviceInfoTrackingInfoFiller : ITrackingInfoFiller<UnityDeviceInformation>
	{
        [Inject]
        public IUserPrefsService UserPrefsService { get; set; }

        [Inject]
		public IServerConfigurationModel ServerConfigModel{ get; set; }

        [Inject]
		public IPlayerDAO PlayerDAO { get; set; }

        [Inject]
		public IEnvironment Environment { get; set; }

        [Inject]
        public IDeviceInfoModel DeviceInfoModel { get; set; }

        [Inject]
        public MarketingUtil MarketingUtil { get; set; }

        public void AddTrackingInfo(UnityDeviceInformation trackingEvent)
		{
            trackingEvent.EventId = 133;
            trackingEvent.Event_mapping_version = 1;
            trackingEvent.Client_timestamp = DateTimeHelper.CurrentTimeInSecondsToInt();
            trackingEvent.Account_hash = UserPrefsService.AccountID;
            // Device language is the name of Unity's system language enum value, not a value from
            // the locale model the other fillers use.
            trackingEvent.Device_language = Application.systemLanguage.ToString();
		    trackingEvent.Device_id = DeviceInfoModel.DeviceCategory;
            trackingEvent.Platform_id = DeviceInfoModel.PlatformType;

			//Hardware
		    trackingEvent.Device_unique_id = DeviceInfoModel.UniqueId;
		    trackingEvent.Device_os = DeviceInfoModel.OS;
		    trackingEvent.Device_model = DeviceInfoModel.ProductModel;
		    // DPI is truncated to a whole number by the cast; 326.7 becomes 326.
		    trackingEvent.Screen_dpi = (int)DeviceInfoModel.DPI;
		    trackingEvent.Screen_resolution_x = DeviceInfoModel.Resolution.X;
		    trackingEvent.Screen_resolution_y = DeviceInfoModel.Resolution.Y;
		    // Screen size in centimetres times ten gives millimetres, truncated; 6.84 cm reports
		    // 68.
		    trackingEvent.Screen_size_x = (int)(DeviceInfoModel.ScreenSizeCm.x * 10);
		    trackingEvent.Screen_size_y = (int)(DeviceInfoModel.ScreenSizeCm.y * 10);
		    trackingEvent.Cpu_name = DeviceInfoModel.CPUArchitecture;
		    trackingEvent.Processor_count = DeviceInfoModel.CPUProcessorCount;
		    trackingEvent.Cpu_memory_total = DeviceInfoModel.CPUMemorySize;
		    trackingEvent.Cpu_memory_free = DeviceInfoModel.CPUFreeMemorySize;
		    // The boolean is mapped to 1 or 0 for the event's integer field.
		    trackingEvent.Is_64bit = DeviceInfoModel.Is64Bit ? 1 : 0;
		    trackingEvent.Gpu_name = DeviceInfoModel.GPUName;
		    trackingEvent.Gpu_vendor = DeviceInfoModel.GPUVendor;
		    trackingEvent.Gpu_version = DeviceInfoModel.GPUVersion;
		    trackingEvent.Gpu_memory = DeviceInfoModel.GPUMemorySize;

		    trackingEvent.Store_id = MarketingUtil.StoreId;
            // Reads android.os.Build.DEVICE through the Java bridge.
            trackingEvent.Android_device_name = MarketingUtil.AndroidDeviceName;

            // Advertiser vendor holds the Android advertising id, read through MarketingUtil's
            // Java calls.
            trackingEvent.Advertiser_vendor = AdvertiserVendor;

			// PlayerId is sent as a string; the zone comes from the current server instance.
			var pingVo = PINGBuilder.CreatePINGVO(PlayerDAO, ServerConfigModel, Environment);
		    trackingEvent.PlayerId = pingVo.PlayerId.ToString();
		    trackingEvent.InstanceId = pingVo.InstanceId;
		    trackingEvent.NetworkId = pingVo.NetworkId;
		    trackingEvent.GameId = pingVo.GameId;
		    trackingEvent.ZoneId = ServerConfigModel.CurrentServerInstance.ZoneId;

		    trackingEvent.Free_disk_space = DeviceInfoModel.FreeDiskSpace;
		}

        private string AdvertiserVendor
        {
            get { return MarketingUtil.AndroidAdvertisingId; }
        }

	}
}
