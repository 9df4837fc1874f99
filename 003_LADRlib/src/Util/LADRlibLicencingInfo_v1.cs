using System;

namespace LADRlib.Util
{
    /// <summary>
    /// The registration state of this installation, as error reports record it.
    /// </summary>
    [Serializable]
    public class LADRlibLicencingInfo_v1
    {
        /// <summary>Whom the licence is registered to; empty when not registered.</summary>
        public string LicenceOwner = "";
        /// <summary>Description of the licence type.</summary>
        public string LicenceTypeLongString = "";
        /// <summary>The licence (registration) key; empty when not registered.</summary>
        public string LicenceKey = "";
        /// <summary>The key of the registered user; empty when not registered.</summary>
        public string UserKey = "";
        /// <summary>The key identifying this machine (Crypt.GetMachineKey).</summary>
        public string MachineKey = "";
    }
}
