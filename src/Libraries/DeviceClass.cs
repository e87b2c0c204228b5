using System;

namespace RDOrcus.Libraries
{
    /// <summary>
    /// A class of devices, selected by its device-class GUID.
    /// </summary>
    public class DeviceClass
    {
        // The device-class GUID this class is bound to.
        public Guid ClassGuid { get; }

        // Keep the GUID given by the derived class.
        public DeviceClass(Guid classGuid)
        {
            ClassGuid = classGuid;
        }
    }
}
