using System;

namespace ManagementServer.Agent.Service.Client.Exceptions
{
    public class VirtualizationNotPermittedException : Exception
    {
        public VirtualizationNotPermittedException()
        { }
    }
}
