/*
 * Fills the device info model with memory, product, OS, screen, CPU and GPU data, then derives the
 * device category, connection type, language, unique id and a performance score. Order matters in
 * two places. InitCPUInfo reads MemInfo.minf after InitMemoryInfo has called MemInfo.getMemInfo.
 * CalculateDeviceCategory runs last because it reads GPU, CPU and resolution fields written by the
 * earlier steps. Everything runs synchronously within Execute.
 */
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.deviceInfo.helper;
using com.elroria.actionRTS.utils.helpers;
using com.elroria.Tracking.utils;
using com.elroria.deviceInfo.helper;
using com.elroria.deviceInfo.performanceWeights;
using com.elroria.meminfo;
using strange.extensions.command.impl;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.main.startup.commands
{
    public class DeviceInfoInitCommand : Command
    {
        /// <summary>
        /// Fallback DPI and resolution are stored on the model before it is passed to
        /// DisplayMetricsHelper.SetDisplayMetrics.
        /// </summary>
        private const float FallbackDPI = 220;
        private static readonly IntVector2 FallbackResolution = new IntVector2(800, 480);

        [Inject]
        public IDeviceInfoModelModifier DeviceInfoModel { get; set; }

        private const string ConnectionCarrier = "carrier";
        private const string ConnectionWifi = "wifi";
        private const string ConnectionNone = "none";

        public override void Execute()
        {
            InitMemoryInfo();
            InitProductInfo();
            InitOSInfo();
            InitScreenInfo();
            InitCPUInfo();
            InitGPUInfo();

            DeviceInfoModel.DeviceCategory = DeviceCategoryHelper.GetDeviceCategory(DeviceInfoModel.ScreenDiagonalInches);
            DeviceInfoModel.ConnectionType = GetConnectionType();
            DeviceInfoModel.Language = LanguageHelper.GetLanguage();
            DeviceInfoModel.UniqueId = SystemInfo.deviceUniqueIdentifier;
            // Despite its name, this step writes PerformanceScore and not DeviceCategory.
            CalculateDeviceCategory();
        }

        private void InitMemoryInfo()
        {
            MemInfo.getMemInfo();
            MemInfo.gc_Collect();
        }

        private void InitOSInfo()
        {
            DeviceInfoModel.OS = SystemInfo.operatingSystem;
            DeviceInfoModel.OSVersion = OSHelper.GetVersion();
        }

        private void InitProductInfo()
        {
            DeviceInfoModel.ProductModel = ProductValueHelper.GetProductModel();
            DeviceInfoModel.ProductBrand = ProductValueHelper.GetProductBrand();
            DeviceInfoModel.ProductName = ProductValueHelper.GetProductName();
            DeviceInfoModel.ProductManufacturer = ProductValueHelper.GetProductManufacturer();
        }

        private void InitScreenInfo()
        {
            // Side effect: the screen is kept from sleeping for as long as the app runs.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            DeviceInfoModel.FallbackDPI = FallbackDPI;
            DeviceInfoModel.FallbackResolution = FallbackResolution;

            DisplayMetricsHelper.SetDisplayMetrics(DeviceInfoModel);
        }

        private void InitCPUInfo()
        {
            DeviceInfoModel.CPUArchitecture = SystemInfo.processorType;
            DeviceInfoModel.CPUProcessorCount = SystemInfo.processorCount;
            DeviceInfoModel.CPUMemorySize = SystemInfo.systemMemorySize; // might be -1 on some devices -> use MemInfo.minf.memtotal instead
            // These placeholder values are overwritten a few lines below with MemInfo data.
            DeviceInfoModel.CPUFreeMemorySize = -1;
            // An 8-byte pointer size means a 64-bit process.
            DeviceInfoModel.Is64Bit = (System.IntPtr.Size == 8);
            DeviceInfoModel.FreeDiskSpace = 0;
            // Converts kilobytes to megabytes and rounds, so 2097152 KB becomes 2048. This
            // replaces the SystemInfo value assigned above.
            DeviceInfoModel.CPUMemorySize = Mathf.RoundToInt(MemInfo.minf.memtotal / 1024F); // because minf.memTotal is in kilobytes
            DeviceInfoModel.CPUFreeMemorySize = Mathf.RoundToInt(MemInfo.minf.memfree / 1024F); // because minf.memfree is in kilobytes
            // Integer division truncates, so a value of 5000 becomes 4.
            DeviceInfoModel.FreeDiskSpace = (int)(MemInfo.GetFreeDiskSpace() / 1024L);
        }

        private void InitGPUInfo()
        {
            DeviceInfoModel.GPUName = SystemInfo.graphicsDeviceName;
            DeviceInfoModel.GPUVendor = SystemInfo.graphicsDeviceVendor;
            DeviceInfoModel.GPUVersion = SystemInfo.graphicsDeviceVersion;
            DeviceInfoModel.GPUMemorySize = SystemInfo.graphicsMemorySize;
            DeviceInfoModel.IsMultiThreadedRendering = SystemInfo.graphicsMultiThreaded;
            DeviceInfoModel.ShaderLevel = SystemInfo.graphicsShaderLevel;
            DeviceInfoModel.SupportedRenderTargetCount = SystemInfo.supportedRenderTargetCount;
        }

        private ConnectionType GetConnectionType()
        {
            // Any reachability other than a local area network, including none at all, is reported
            // as MOBILE3G.
            if(Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
            {
                return ConnectionType.WIFI;
            }

            return ConnectionType.MOBILE3G;
        }

        private void CalculateDeviceCategory()
        {
            // A weighted sum of GPU memory, CPU memory and core count, plus bonuses for
            // multithreaded rendering and 64-bit. The refresh rate times the pixel count is
            // weighted and subtracted, so higher resolutions lower the score.
            float score = DeviceInfoModel.GPUMemorySize * DevicePerformanceWeights.GPUMemoryWeight +
                          DeviceInfoModel.CPUMemorySize * DevicePerformanceWeights.CPUMemoryWeight +
                          DeviceInfoModel.CPUProcessorCount * DevicePerformanceWeights.CPUProcessorCountWeight -
                          Screen.currentResolution.refreshRate * DeviceInfoModel.Resolution.X * DeviceInfoModel.Resolution.Y * DevicePerformanceWeights.ResolutionWeight +
                          (DeviceInfoModel.IsMultiThreadedRendering ? DevicePerformanceWeights.MultithreadedScore : 0) +
                          (DeviceInfoModel.Is64Bit ? DevicePerformanceWeights.CPU64BitScore : 0);

            // The Apple factor applies only when IsApple is true. After the final multiplier, the
            // cast to int truncates toward zero.
            DeviceInfoModel.PerformanceScore = (int)(score * (DeviceInfoModel.IsApple ? DevicePerformanceWeights.AppleWeight : 1F) * DevicePerformanceWeights.FinalMultiplier);
        }
    }
}
