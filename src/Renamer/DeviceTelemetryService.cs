/*
 * Defines plain data types that describe one machine: application build and path, board and BIOS
 * serial numbers, CPU, memory, OS and Windows edition details, user and culture settings, a
 * SHA-256 device fingerprint, and the license key in full and masked forms. DeviceInfoPayload is
 * the root object. It holds a list of DiskInfo, each with its own list of VolumeInfo, and a list
 * of NetworkAdapterInfo. Every string, list and array property starts empty rather than null, so a
 * consumer can read or serialize any member without null checks unless a caller assigns null.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Net.NetworkInformation;
using System.Security.Principal;
using Microsoft.Win32;

namespace Renamer
{
    public sealed class DeviceInfoPayload
    {
        public string AppBuild { get; set; } = "";
        public string AppExePath { get; set; } = "";
        public string AppName { get; set; } = "";
        public string AppVersion { get; set; } = "";
        public string BaseboardSerialNumber { get; set; } = "";
        public string BiosSerialNumber { get; set; } = "";
        /// <summary>
        /// No initializer, so this stays at default(DateTimeOffset) until whoever builds the
        /// payload sets it.
        /// </summary>
        public DateTimeOffset CollectedAtUtc { get; set; }
        public int CpuLogicalCores { get; set; }
        public string CpuName { get; set; } = "";
        public int CpuPhysicalCores { get; set; }
        public string Culture { get; set; } = "";
        public string DeviceFingerprintSha256 { get; set; } = "";
        public List<DiskInfo> Disks { get; set; } = new();
        public bool Is64BitOs { get; set; }
        public bool IsDomainJoined { get; set; }
        public bool IsElevated { get; set; }
        public string LicenseKey { get; set; } = "";
        public string LicenseKeyMasked { get; set; } = "";
        public string MachineName { get; set; } = "";
        public string Manufacturer { get; set; } = "";
        public string Model { get; set; } = "";
        public List<NetworkAdapterInfo> NetworkAdapters { get; set; } = new();
        public string OsBuildNumber { get; set; } = "";
        public string OsDescription { get; set; } = "";
        public string OsVersion { get; set; } = "";
        public string SystemSku { get; set; } = "";
        public string TimeZoneId { get; set; } = "";
        /// <summary>
        /// Unsigned 64-bit, so any realistic installed memory size fits without overflow.
        /// </summary>
        public ulong TotalPhysicalMemoryBytes { get; set; }
        public string UiCulture { get; set; } = "";
        public string UserDomain { get; set; } = "";
        public string UserName { get; set; } = "";
        public string WindowsDisplayVersion { get; set; } = "";
        public string WindowsEditionId { get; set; } = "";
        public string WindowsInstallationType { get; set; } = "";
        public string WindowsProductName { get; set; } = "";
        public string WindowsReleaseId { get; set; } = "";
    }

    public sealed class DiskInfo
    {
        public string InterfaceType { get; set; } = "";
        public string MediaType { get; set; } = "";
        public string Model { get; set; } = "";
        public string SerialNumber { get; set; } = "";
        /// <summary>
        /// Disk size is unsigned here, while VolumeInfo uses signed long for its byte counts, so
        /// converting between them needs a cast.
        /// </summary>
        public ulong SizeBytes { get; set; }
        public List<VolumeInfo> Volumes { get; set; } = new();
    }

    public sealed class NetworkAdapterInfo
    {
        public string Description { get; set; } = "";
        /// <summary>
        /// These start as zero-length arrays that cannot grow, so adding addresses means assigning
        /// a new array.
        /// </summary>
        public string[] DnsServers { get; set; } = Array.Empty<string>();
        public string[] Gateways { get; set; } = Array.Empty<string>();
        public string[] IpAddresses { get; set; } = Array.Empty<string>();
        public bool IsUp { get; set; }
        public string MacAddress { get; set; } = "";
        public string Name { get; set; } = "";
    }

    public sealed class VolumeInfo
    {
        public string FileSystem { get; set; } = "";
        public long FreeBytes { get; set; }
        public string Label { get; set; } = "";
        public string Name { get; set; } = "";
        public long TotalSizeBytes { get; set; }
    }
}
