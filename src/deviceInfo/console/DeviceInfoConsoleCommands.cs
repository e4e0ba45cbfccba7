/*
 * Console commands that log a device-information model registered at startup, either as a whole,
 * as tracking-event fields or as a performance-score breakdown. Register must run before any
 * command is used, because every handler reads the static model it stores. The score command
 * combines model values with the static factors in DevicePerformanceWeights and with the current
 * screen refresh rate, and prints each factor next to what it contributes.
 */
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.deviceInfo.performanceWeights;
using Opencoding.CommandHandlerSystem;
using System.Text;
using UnityEngine;

namespace com.elroria.deviceInfo.console
{
	public static class DeviceInfoConsoleCommands
	{
		/// <summary>
		/// Shared by all handlers and set only by Register; until then it is null, so
		/// DeviceInfo_Model logs null and the other two handlers throw NullReferenceException on
		/// their first read.
		/// </summary>
		private static IDeviceInfoModel deviceInfoModel;

		public static void Register(IDeviceInfoModel deviceInfo)
		{
			// Passes this type to the command system so that the static methods marked with
			// CommandHandler below can be run as console commands.
			CommandHandlers.RegisterCommandHandlers(typeof(DeviceInfoConsoleCommands));
			DeviceInfoConsoleCommands.deviceInfoModel = deviceInfo;
		}

		[CommandHandler(Description = "Show device information provided by the DeviceInfoModel class")]
		private static void DeviceInfo_Model()
		{
			// Debug.Log formats the model with its ToString, so what this prints depends entirely
			// on the model's own override.
			Debug.Log(DeviceInfoConsoleCommands.deviceInfoModel);
		}

		[CommandHandler(Description = "Shows data for the MOBILE_DEVICE_INFORMATION tracking event")]
		private static void DeviceInfo_Tracking()
		{
			StringBuilder stringBuilder = new StringBuilder();
			// AppendLine is called before each field that should start a new line, so the output
			// opens with a line break and keeps the first field off the log prefix.
			stringBuilder.AppendLine().AppendFormat("os: {0}.", DeviceInfoConsoleCommands.deviceInfoModel.OS);
			stringBuilder.AppendLine().AppendFormat("OS_VERSION: {0}.", DeviceInfoConsoleCommands.deviceInfoModel.OSVersion);
			stringBuilder.AppendFormat("PRODUCT_MODEL: {0}.", DeviceInfoConsoleCommands.deviceInfoModel.ProductModel);
			stringBuilder.AppendLine().AppendFormat("PRODUCT_BRAND: {0}.", DeviceInfoConsoleCommands.deviceInfoModel.ProductBrand);
			stringBuilder.AppendLine().AppendFormat("PRODUCT_NAME: {0}.", DeviceInfoConsoleCommands.deviceInfoModel.ProductName);
			stringBuilder.AppendLine().AppendFormat("PRODUCT_MANUFACTURER: {0}.", DeviceInfoConsoleCommands.deviceInfoModel.ProductManufacturer);
			// The same DeviceCategory value is logged twice: here as its integer, and on the next
			// line through its default formatting.
			stringBuilder.AppendLine().AppendFormat("deviceID: {0}.", (int)DeviceInfoConsoleCommands.deviceInfoModel.DeviceCategory);
			stringBuilder.AppendLine().AppendFormat("deviceType: {0}.", DeviceInfoConsoleCommands.deviceInfoModel.DeviceCategory);
			stringBuilder.AppendLine().AppendFormat("deviceWorld: {0}.", "-");
			stringBuilder.AppendLine().AppendFormat("deviceInterface: {0}.", "-");
			stringBuilder.AppendLine().AppendFormat("deviceRealScaleFactor: {0}.", "-");
			stringBuilder.AppendLine().AppendFormat("deviceDpiScaleFactor: {0}.", "-");
			// Logs the model's performance score under this key.
			stringBuilder.AppendLine().AppendFormat("devicePerformanceCategory: {0}.", DeviceInfoConsoleCommands.deviceInfoModel.PerformanceScore);
			stringBuilder.AppendLine().AppendFormat("screenDPI: {0}.", DeviceInfoConsoleCommands.deviceInfoModel.DPI);
			stringBuilder.AppendLine().AppendFormat("screenResolutionX: {0}.", DeviceInfoConsoleCommands.deviceInfoModel.Resolution.X);
			stringBuilder.AppendLine().AppendFormat("screenResolutionY: {0}.", DeviceInfoConsoleCommands.deviceInfoModel.Resolution.Y);
			stringBuilder.AppendLine().AppendFormat("ConnectionType: {0}.", DeviceInfoConsoleCommands.deviceInfoModel.ConnectionType);
			stringBuilder.AppendFormat("UniqueId: {0}.", DeviceInfoConsoleCommands.deviceInfoModel.UniqueId);
			stringBuilder.AppendLine().AppendFormat("CPUArchitecture: {0}.", DeviceInfoConsoleCommands.deviceInfoModel.CPUArchitecture);
			stringBuilder.AppendLine().AppendFormat("CPUProcessorCount: {0}.", DeviceInfoConsoleCommands.deviceInfoModel.CPUProcessorCount);
			stringBuilder.AppendLine().AppendFormat("CPUMemorySize: {0}.", DeviceInfoConsoleCommands.deviceInfoModel.CPUMemorySize);
			stringBuilder.AppendLine().AppendFormat("Is64Bit: {0}.", DeviceInfoConsoleCommands.deviceInfoModel.Is64Bit);
			stringBuilder.AppendLine().AppendFormat("GPUName: {0}.", DeviceInfoConsoleCommands.deviceInfoModel.GPUName);
			stringBuilder.AppendLine().AppendFormat("GPUVendor: {0}.", DeviceInfoConsoleCommands.deviceInfoModel.GPUVendor);
			stringBuilder.AppendLine().AppendFormat("GPUVersion: {0}.", DeviceInfoConsoleCommands.deviceInfoModel.GPUVersion);
			stringBuilder.AppendLine().AppendFormat("GPUMemorySize: {0}.", DeviceInfoConsoleCommands.deviceInfoModel.GPUMemorySize);
			// The F2 format rounds to two decimals, so a width of 6.8312 prints as "6.83".
			stringBuilder.AppendLine().AppendFormat("screenSizeX: {0:F2}.", DeviceInfoConsoleCommands.deviceInfoModel.ScreenSizeCm.x);
			stringBuilder.AppendLine().AppendFormat("screenSizeY: {0:F2}.", DeviceInfoConsoleCommands.deviceInfoModel.ScreenSizeCm.y);
			stringBuilder.AppendLine().AppendFormat("Screen Diagonal (physical): {0:F2}.", DeviceInfoConsoleCommands.deviceInfoModel.ScreenDiagonalInches);
			Debug.Log(stringBuilder.ToString());
		}

		[CommandHandler(Description = "Calculate device performance score")]
		private static void DeviceInfo_SpecScore()
		{
			StringBuilder stringBuilder = new StringBuilder();
			// Reads the score already held by the model; the lines below only show how each
			// weighted term would add up, and do not change that score.
			stringBuilder.AppendFormat("Score!: [{0:F3}]", DeviceInfoConsoleCommands.deviceInfoModel.PerformanceScore);
			// Each line prints the weight and then metric times weight; for example, a GPU memory
			// size of 2048 gives 2048 * 0.3 = 614.4.
			stringBuilder.AppendLine().AppendFormat("GPUMemoryWeight: {0:F3} -> {1:F3}, ", DevicePerformanceWeights.GPUMemoryWeight, (float)DeviceInfoConsoleCommands.deviceInfoModel.GPUMemorySize * DevicePerformanceWeights.GPUMemoryWeight);
			stringBuilder.AppendLine().AppendFormat("CPUMemoryWeight: {0:F3} -> {1:F3}, ", DevicePerformanceWeights.CPUMemoryWeight, (float)DeviceInfoConsoleCommands.deviceInfoModel.CPUMemorySize * DevicePerformanceWeights.CPUMemoryWeight);
			// With 8 processors the term is 8 * 50 = 400.
			stringBuilder.AppendLine().AppendFormat("CPUProcessorCountWeight: {0:F3} -> {1:F3}, ", DevicePerformanceWeights.CPUProcessorCountWeight, (float)DeviceInfoConsoleCommands.deviceInfoModel.CPUProcessorCount * DevicePerformanceWeights.CPUProcessorCountWeight);
			// The refresh rate and both resolution axes are multiplied as integers before the
			// float cast: 60 * 1920 * 1080 = 124,416,000, times 0.0000005 gives 62.208.
			stringBuilder.AppendLine().AppendFormat("ResolutionWeight: {0} -> {1:F3}, ", DevicePerformanceWeights.ResolutionWeight, (float)(Screen.currentResolution.refreshRate * DeviceInfoConsoleCommands.deviceInfoModel.Resolution.X * DeviceInfoConsoleCommands.deviceInfoModel.Resolution.Y) * DevicePerformanceWeights.ResolutionWeight);
			// This and the 64-bit line are fixed bonuses: the full score when the flag is true,
			// otherwise 0.
			stringBuilder.AppendLine().AppendFormat("MultithreadedScore: {0:F3} -> {1:F3}, ", DevicePerformanceWeights.MultithreadedScore, (!DeviceInfoConsoleCommands.deviceInfoModel.IsMultiThreadedRendering) ? 0f : DevicePerformanceWeights.MultithreadedScore);
			stringBuilder.AppendLine().AppendFormat("CPU64BitScore: {0:F3} -> {1:F3}, ", DevicePerformanceWeights.CPU64BitScore, (!DeviceInfoConsoleCommands.deviceInfoModel.Is64Bit) ? 0f : DevicePerformanceWeights.CPU64BitScore);
			// Only the factor itself is printed, with no product, since no model value is applied
			// to it here.
			stringBuilder.AppendLine().AppendFormat("AppleWeight: {0:F3}, ", DevicePerformanceWeights.AppleWeight);
			Debug.Log(stringBuilder);
		}
	}
}
