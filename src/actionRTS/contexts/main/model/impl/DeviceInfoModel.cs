/*
 * Holds a snapshot of device, screen, CPU, GPU, OS and network facts as plain settable properties,
 * and implements both a read interface and a modifier interface over the same properties. Nothing
 * is validated, so unset strings stay null and unset numbers stay zero. Only two values are
 * derived rather than stored. IsApple and PlatformType both classify DeviceCategory. ToString
 * gathers most fields into a multi-line diagnostic text.
 */
using com.elroria.Tracking.utils;
using UnityEngine;
using com.elroria.actionRTS.utils.helpers;
using Elroria.Core.Tracking;
using ConnectionType = com.elroria.Tracking.utils.ConnectionType;
using System.Text;
using DeviceType = Elroria.Core.Tracking.DeviceType;

namespace com.elroria.actionRTS.contexts.main.model.impl
{
    public class DeviceInfoModel : IDeviceInfoModel, IDeviceInfoModelModifier
    {
        public string UniqueId { get; set; }

        public string ProductModel { get; set; }

        public string ProductBrand { get; set; }

        public string ProductName { get; set; }

        public string ProductManufacturer { get; set; }

        public DeviceType DeviceCategory { get; set; }

        public string CPUArchitecture { get; set; }

        public int CPUProcessorCount { get; set; }

        public int CPUMemorySize { get; set; }

        public int CPUFreeMemorySize { get; set; }

        public int FreeDiskSpace { get; set; }

        public bool Is64Bit { get; set; }

        public IntVector2 Resolution { get; set; }

        public Vector2 DPIVector { get; set; }

        public float DPI { get; set; }

        public Vector2 ScreenSizeCm { get; set; }
        
        public float ScreenDiagonalInches { get; set; }

        public float FallbackDPI { get; set; }

        public IntVector2 FallbackResolution { get; set; } 

        public string GPUName { get; set; }

        public string GPUVendor { get; set; }

        public string GPUVersion { get; set; }

        public int GPUMemorySize { get; set; }

        public bool IsMultiThreadedRendering { get; set; }

        public int ShaderLevel { get; set; }

        public int SupportedRenderTargetCount { get; set; }

        public string OS { get; set; }

        public string OSVersion { get; set; }

        public ConnectionType ConnectionType { get; set; }

        public string Language { get; set; }

        public int PerformanceScore { get; set; }

        /// <summary>
        /// True for the three Apple categories. These are the same categories that PlatformType
        /// maps to IOS, so the two stay in step only while both lists are edited together.
        /// </summary>
        public bool IsApple
        {
            get { return  DeviceCategory == DeviceType.IPHONE || DeviceCategory == DeviceType.IPAD || DeviceCategory == DeviceType.IPOD; }
        }

        /// <summary>
        /// Builds a multi-line dump in a fixed order. UniqueId and ProductModel share the first
        /// line because no line break is appended between them, and every later entry starts on a
        /// new line. DeviceCategory, FreeDiskSpace, Is64Bit, the two fallback values,
        /// SupportedRenderTargetCount, OS and ConnectionType are not printed, while PlatformType is
        /// computed on the fly.
        /// </summary>
        public override string ToString()
        {
            StringBuilder result = new StringBuilder();
            result.AppendFormat("UniqueId: {0}.", UniqueId);
            result.AppendFormat("ProductModel: {0}.", ProductModel);
            result.AppendLine().AppendFormat("ProductBrand: {0}.", ProductBrand);
            result.AppendLine().AppendFormat("ProductName: {0}.", ProductName);
            result.AppendLine().AppendFormat("ProductManufacturer: {0}.", ProductManufacturer);
            result.AppendLine().AppendFormat("OSVersion: {0}.", OSVersion);
            result.AppendLine().AppendFormat("CPUArchitecture: {0}.", CPUArchitecture);
            result.AppendLine().AppendFormat("CPUProcessorCount: {0}.", CPUProcessorCount);
            result.AppendLine().AppendFormat("CPUMemorySize: {0}.", CPUMemorySize);
            result.AppendLine().AppendFormat("CPUFreeMemorySize: {0}.", CPUFreeMemorySize);
            result.AppendLine().AppendFormat("Screen Size: {0}x{1} Pixels", Resolution.X, Resolution.Y);
            result.AppendLine().AppendFormat("DPIVector: {0:F3}x{1:F3} PPI", DPIVector.x, DPIVector.y);
            result.AppendLine().AppendFormat("DPI: {0:F3}", DPI);
            // Prints the diagonal twice: as stored in inches, and converted at 2.54 cm per inch,
            // both to two decimals. For example, 5.5 gives 5.50" and 13.97 cm.
            result.AppendLine().AppendFormat("Screen Diagonal (physical): {0:F2}\", {1:F2} cm", ScreenDiagonalInches, ScreenDiagonalInches * 2.54f);
            result.AppendLine().AppendFormat("Screen Size (physical): {0:F2}x{1:F2} cm", ScreenSizeCm.x, ScreenSizeCm.y);
            result.AppendLine().AppendFormat("GPUName: {0}.", GPUName);
            result.AppendLine().AppendFormat("GPUVendor: {0}.", GPUVendor);
            result.AppendLine().AppendFormat("GPUVersion: {0}.", GPUVersion);
            result.AppendLine().AppendFormat("GPUMemorySize: {0}.", GPUMemorySize);
            result.AppendLine().AppendFormat("IsGPUMultiThreaded: {0}.", IsMultiThreadedRendering);
            result.AppendLine().AppendFormat("ShaderLevel: {0}.", ShaderLevel);
            result.AppendLine().AppendFormat("Language: {0}.", Language);
            result.AppendLine().AppendFormat("PlatformType: {0}.", PlatformType);
            result.AppendLine().AppendFormat("PerformanceScore: " + PerformanceScore);
            return result.ToString();
        }

        /// <summary>
        /// Maps DeviceCategory to a platform. Desktop counts as WEB, the three Apple categories as
        /// IOS, and the Android phone, Android tablet and Amazon categories as ANDROID. Any other
        /// value gives UNKNOWN.
        /// </summary>
        public PlatformType PlatformType
        {
            get
            {
                switch (DeviceCategory)
                {
                    case DeviceType.DESKTOP:
                        return PlatformType.WEB;
                    case DeviceType.IPAD:
                    case DeviceType.IPOD:
                    case DeviceType.IPHONE:
                        return PlatformType.IOS;
                    case DeviceType.ANDROID_PHONE:
                    case DeviceType.ANDROID_TABLET:
                    case DeviceType.AMAZON_DEVICE:
                        return PlatformType.ANDROID;
                    default:
                        return PlatformType.UNKNOWN;
                }
            }
        }
    }
}
