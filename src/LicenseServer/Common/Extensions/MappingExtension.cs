using System.Linq;
using AutoMapper;

namespace LicenseServer.Common.Extensions
{
    public static class MappingExtension
    {
        /// <summary>
        /// Ignores every writable destination property that no public source property or field of
        /// the same name fills.
        /// </summary>
        public static IMappingExpression<TSource, TDestination> IgnoreAllNonExisting<TSource, TDestination>
            (this IMappingExpression<TSource, TDestination> expression)
        {
            var sourceType = typeof (TSource);
            var destinationType = typeof (TDestination);
            foreach (var property in destinationType.GetProperties().Where(x => x.CanWrite && sourceType.GetProperty(x.Name) == null && sourceType.GetField(x.Name) == null))
            {
                expression.ForMember(property.Name, opt => opt.Ignore());
            }
            return expression;
        }
    }
}
