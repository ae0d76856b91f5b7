/*
 * Adapts a plain delegate from source to member value into a resolver, so a lambda can supply a
 * member's value during mapping.
 */
namespace AutoMapper
{
	using System;

	internal class DelegateBasedResolver<TSource, TMember> : IMemberResolver, IValueResolver
	{
		private readonly Func<TSource, TMember> _method;

		public DelegateBasedResolver(Func<TSource, TMember> method)
		{
			_method = method;
		}

        public ResolutionResult Resolve(ResolutionResult source)
		{
			// A null value passes through to the delegate; only a non-null value of another type
			// is rejected.
			if (!(source.Value == null || source.Value is TSource))
			{
				throw new ArgumentException("Expected obj to be of type " + typeof(TSource) + " but was " + source.Value.GetType());
			}
            // A null reference thrown anywhere inside the delegate, as in x => x.Customer.Name
            // with Customer null, gives a null result instead of failing the mapping.
            try
            {
                TMember resolved = _method((TSource)source.Value);

                return source.New(resolved, MemberType);
            }
            catch (NullReferenceException)
            {
                return source.New(null, MemberType);
            }
		}

		public Type MemberType
		{
			get { return typeof(TMember); }
		}
	}
}
