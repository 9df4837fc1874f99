using System;

namespace LADRlib.Util
{
    /// <summary>
    /// Registration state of this installation.
    /// </summary>
    public static class Licensing
    {
        /// <summary>
        /// The registration as stored on this machine. This program keeps no licence on the
        /// machine, so the installation is reported as not registered: no owner, licence key or
        /// user key. The machine key is the one Crypt.GetMachineKey computes here (or the reason
        /// it could not be computed).
        /// </summary>
        public static LADRlibLicencingInfo_v1 GetLicencingInfo()
        {
            LADRlibLicencingInfo_v1 Info = new LADRlibLicencingInfo_v1();
            Info.LicenceTypeLongString = "Not registered";
            try
            {
                Info.MachineKey = Crypt.GetMachineKey();
            }
            catch (Exception ex)
            {
                Info.MachineKey = "Unavailable: " + ex.Message;
            }
            return Info;
        }
    }
}
