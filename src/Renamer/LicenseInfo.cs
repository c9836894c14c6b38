/*
 * Holds a license's activation state, key, optional activation time and hardware id. It starts as
 * not activated, with empty strings.
 */
using Rnm.Native.Licensing;
using System;

namespace Renamer
{
    [Serializable]
    public class LicenseInfo
    {
        public bool IsActivated { get; set; } = false;
        public string LicenseKey { get; set; } = string.Empty;
        public DateTime? ActivationDate { get; set; } = null;
        public string HardwareId { get; set; } = string.Empty;
    }
}
