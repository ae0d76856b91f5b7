using System.Linq;
using AutoMapper;

namespace LicenseServer.Common.Extensions
{
    public static class MappingExtension
    {
        /// <summary>
        /// Ignores every destination member that the existing source-to-destination map leaves
        /// unmapped. That map must already be registered with the static Mapper, or First throws.
        /// </summary>
        public static IMappingExpression<TSource, TDestination> IgnoreAllNonExisting<TSource, TDestination>
            (this IMappingExpression<TSource, TDestination> expression)
        {
            var sourceType = typeof (TSource);
            var destinationType = typeof (TDestination);
            var existingMaps = Mapper.GetAllTypeMaps().First(x => x.SourceType == sourceType && x.DestinationType == destinationType);
            foreach (var property in existingMaps.GetUnmappedPropertyNames())
            {
                expression.ForMember(property, opt => opt.Ignore());
            }
            return expression;
        }
    }
}
