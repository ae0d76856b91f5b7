/*
 * AutoMapper extension methods holding the member rules for copying hypervisor, virtual object and
 * virtual machine data between the ALVONO types and the AgentService contract types, with
 * hypervisors handled in both directions. Each method adds ForMember rules to the expression it is
 * given and returns that same expression, so mapping setup can chain several of them. String IDs
 * are parsed into Guids on the way to the service types and Guids are turned back into strings on
 * the way out. Service-side ExtensionData and some graph members are ignored rather than mapped.
 */
using AutoMapper;
using System;
using AgentService = ManagementServer.Agent.Service.AgentService;

namespace ManagementServer.Agent.Service.Client
{
    public static class MappingExtensions
    {
        /// <summary>
        /// Maps IHypervisor properties.
        /// NOTE: Don't include ConnectionInformation
        /// </summary>
        public static IMappingExpression<TSource, TDestination> ApplyHypervisorMapping<TSource, TDestination>(
            this IMappingExpression<TSource, TDestination> mappingExpression) where TSource : ALVONO.IHypervisor where TDestination : AgentService.Hypervisor
        {
            // The Guid(string) constructor throws if ID is not a valid GUID string. User and
            // UserName differ in name, so they need an explicit rule.
            mappingExpression
                .ForMember(destinationMember => destinationMember.HypervisorId, memberOptions => memberOptions.MapFrom(sourceMember => new Guid(sourceMember.ID)))
                .ForMember(destinationMember => destinationMember.UserName, memberOptions => memberOptions.MapFrom(sourceMember => sourceMember.User))
                .ForMember(destinationMember => destinationMember.ExtensionData, memberOptions => memberOptions.Ignore())
                ;


            // ForMember changes the configuration of this expression, so returning it lets calls
            // chain.
            return mappingExpression;
        }

        /// <summary>
        /// Maps Hypervisor properties.
        /// NOTE: Don't include ConnectionInformation
        /// </summary>
        public static IMappingExpression<TSource, TDestination> ApplyHyperVisorMapping<TSource, TDestination>(
            this IMappingExpression<TSource, TDestination> mappingExpression) where TSource : AgentService.Hypervisor where TDestination : ALVONO.HyperVisor
        {
            // Guid.ToString() gives the lowercase hyphenated form, so an ID read in as "{ABC...}"
            // comes back as "abc..." without braces.
            mappingExpression
                .ForMember(destinationMember => destinationMember.ID, memberOptions => memberOptions.MapFrom(sourceMember => sourceMember.HypervisorId.ToString()))
                .ForMember(destinationMember => destinationMember.User, memberOptions => memberOptions.MapFrom(sourceMember => sourceMember.UserName))
                .ForMember(destinationMember => destinationMember.Configuration, memberOptions => memberOptions.Ignore())
                ;

            return mappingExpression;
        }

        /// <summary>
        /// Ignore IsLocal property since the server does not support this feature
        /// and we don't want to overwrite existing value in the client database.
        /// </summary>
        public static IMappingExpression<TSource, TDestination> IgnoreHyperVisorIsLocal<TSource, TDestination>(
            this IMappingExpression<TSource, TDestination> mappingExpression) where TSource : AgentService.Hypervisor where TDestination : ALVONO.HyperVisor
        {
            // This is separate from ApplyHyperVisorMapping, so each mapping decides whether to
            // keep the destination's current IsLocal value.
            mappingExpression
                .ForMember(destinationMember => destinationMember.IsLocal, memberOptions => memberOptions.Ignore());

            return mappingExpression;
        }

        /// <summary>
        /// Maps VirtualObject properties.
        /// </summary>
        public static IMappingExpression<TSource, TDestination> ApplyVirtualObjectMapping<TSource, TDestination>(
            this IMappingExpression<TSource, TDestination> mappingExpression) where TSource : ALVONO.VirtualObject where TDestination : AgentService.VirtualObject
        {
            // Parent is ignored, so mapping an object does not also map its parent chain.
            mappingExpression
                .ForMember(destinationMember => destinationMember.ExtensionData, memberOptions => memberOptions.Ignore())
                .ForMember(destinationMember => destinationMember.Parent, memberOptions => memberOptions.Ignore())
                ;

            return mappingExpression;
        }

        /// <summary>
        /// Maps VirtualMachine properties.
        /// </summary>
        public static IMappingExpression<TSource, TDestination> ApplyVirtualMachineMapping<TSource, TDestination>(
            this IMappingExpression<TSource, TDestination> mappingExpression) where TSource : ALVONO.Machine where TDestination : AgentService.VirtualMachine
        {
            // This runs the shared VirtualObject rules first, then adds the machine-specific Guid
            // rules. Both IDs must be valid GUID strings, or mapping throws.
            mappingExpression
                .ApplyVirtualObjectMapping()
                // We will set this value, so that we don't need to ask the server.
                .ForMember(destinationMember => destinationMember.VirtualMachineId, memberOptions => memberOptions.MapFrom(sourceMember => new Guid(sourceMember.ID)))
                .ForMember(destinationMember => destinationMember.HypervisorId, memberOptions => memberOptions.MapFrom(sourceMember => new Guid(sourceMember.HyperVisor.ID)))
                ;


            // The chained calls all return this same expression.
            return mappingExpression;
        }
    }
}
