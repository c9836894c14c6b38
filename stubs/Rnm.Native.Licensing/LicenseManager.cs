// Stand-in for the native licensing library and its licence server, which can't be had here.
// It has the one member that Renamer calls and refuses every key, so the licence check stays
// in force.
using System.Threading.Tasks;

namespace Rnm.Native.Licensing
{
    public class LicenseManager
    {
        public Task<bool> ActivateLicenseAsync(string licenseKey)
        {
            return Task.FromResult(false);
        }
    }
}
