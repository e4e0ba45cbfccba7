/*
 * Declares a view of device data: identity, CPU, memory, disk, display, GPU, OS, connection,
 * language, performance score and platform. It is read-only except FreeDiskSpace, and
 * IDeviceInfoModelModifier carries the setters for the rest.
 */
using com.elroria.actionRTS.utils.helpers;
using com.elroria.Tracking.utils;
using Elroria.Core.Tracking;
using DeviceType = Elroria.Core.Tracking.DeviceType;
using ConnectionType = com.elroria.Tracking.utils.ConnectionType;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.main.model {
    public interface IDeviceInfoModel {
        string UniqueId { get; }
        string ProductModel { get; }
        string ProductBrand { get; }
        string ProductName { get; }
        string ProductManufacturer { get; }
        DeviceType DeviceCategory { get; }
        string CPUArchitecture { get; }
        int CPUProcessorCount { get; }
        int CPUMemorySize { get; }
        int CPUFreeMemorySize { get; }
        /// <summary>
        /// The only member with a setter here, so it can be updated through this read interface.
        /// </summary>
        int FreeDiskSpace { get; set; }
        bool Is64Bit { get; }
        IntVector2 Resolution { get; }
        Vector2 DPIVector { get; }
        float DPI { get; }
        Vector2 ScreenSizeCm { get; }
        float ScreenDiagonalInches { get; }
        /// <summary>
        /// Fallback values sit beside the measured DPI and resolution.
        /// </summary>
        float FallbackDPI { get; }
        IntVector2 FallbackResolution { get; }
        string GPUName { get; }
        string GPUVendor { get; }
        string GPUVersion { get; }
        int GPUMemorySize { get; }
        bool IsMultiThreadedRendering { get; }
        int ShaderLevel { get; }
        int SupportedRenderTargetCount { get; }
        string OS { get; }
        bool IsApple { get; }
        string OSVersion { get; }
        ConnectionType ConnectionType { get; }
        string Language { get; }
        int PerformanceScore { get; }
        PlatformType PlatformType { get; }
    }
}
