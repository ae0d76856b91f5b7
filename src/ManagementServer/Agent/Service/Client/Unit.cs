/*
 * Unit.Value is always null; no instance is ever created here.
 */
namespace ManagementServer.Agent.Service.Client
{
    public class Unit
    {
        public static Unit Value => null;
    }
}
