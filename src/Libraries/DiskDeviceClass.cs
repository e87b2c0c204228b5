/*
 * Specializes DeviceClass by passing the base constructor one fixed GUID.
 */
using System;

namespace RDOrcus.Libraries
{
    public class DiskDeviceClass : DeviceClass
    {
        public DiskDeviceClass()
            : base(new Guid(@"53f56307-b6bf-11d0-94f2-00a0c91efb8b"))
        {
        }
    }
}
