/*
 * Declares the write side of the device data in IDeviceInfoModel, with a setter for each member
 * except IsApple. It has no PlatformType member, which the read interface does declare.
 */
using com.elroria.actionRTS.utils.helpers;
using com.elroria.Tracking.utils;
using Elroria.Core.Tracking;
using ConnectionType = com.elroria.Tracking.utils.ConnectionType;
using UnityEngine;
using DeviceType = Elroria.Core.Tracking.DeviceType;

namespace com.elroria.actionRTS.contexts.main.model {
    public interface IDeviceInfoModelModifier {
        string UniqueId { get; set; }
        string ProductModel { get; set; }
        string ProductBrand { get; set; }
        string ProductName { get; set; }
        string ProductManufacturer { get; set; }
        DeviceType DeviceCategory { get; set; }
        string CPUArchitecture { get; set; }
        int CPUProcessorCount { get; set; }
        int CPUMemorySize { get; set; }
        int CPUFreeMemorySize { get; set; }
        int FreeDiskSpace { get; set; }
        bool Is64Bit { get; set; }
        IntVector2 Resolution { get; set; }
        Vector2 DPIVector { get; set; }
        float DPI { get; set; }
        Vector2 ScreenSizeCm { get; set; }
        float ScreenDiagonalInches { get; set; }
        float FallbackDPI { get; set; }
        IntVector2 FallbackResolution { get; set; }
        string GPUName { get; set; }
        string GPUVendor { get; set; }
        string GPUVersion { get; set; }
        int GPUMemorySize { get; set; }
        bool IsMultiThreadedRendering { get; set; }
        int ShaderLevel { get; set; }
        int SupportedRenderTargetCount { get; set; }
        string OS { get; set; }
        /// <summary>
        /// Getter only, unlike every other member here, so this flag cannot be set through the
        /// modifier.
        /// </summary>
        bool IsApple { get; }
        string OSVersion { get; set; }
        ConnectionType ConnectionType { get; set; }
        string Language { get; set; }
        /// <summary>
        /// Settable here but read-only in IDeviceInfoModel.
        /// </summary>
        int PerformanceScore { get; set; }
    }
}
