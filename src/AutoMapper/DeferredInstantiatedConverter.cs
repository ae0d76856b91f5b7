/*
 * Wraps a converter factory so the converter object is created only when a conversion runs, not
 * when it is registered. The untyped form looks up a public method named Convert on the given type
 * by reflection and invokes it on each new instance; the generic form calls the typed interface
 * directly.
 */
namespace AutoMapper
{
	using System;
	using System.Reflection;

	internal class DeferredInstantiatedConverter : ITypeConverter<object, object>
	{
		private readonly Func<object> _instantiator;
		private readonly MethodInfo _converterMethod;

		public DeferredInstantiatedConverter(Type typeConverterType, Func<object> instantiator)
		{
			_instantiator = instantiator;
			_converterMethod = typeConverterType.GetMethod("Convert");
		}

		public object Convert(ResolutionContext context)
		{
			object instance = _instantiator();

			return _converterMethod.Invoke(instance, new[] { context });
		}
	}

	internal class DeferredInstantiatedConverter<TSource, TDestination> : ITypeConverter<TSource, TDestination>
	{
		private readonly Func<ITypeConverter<TSource, TDestination>> _instantiator;

		public DeferredInstantiatedConverter(Func<ITypeConverter<TSource, TDestination>> instantiator)
		{
			_instantiator = instantiator;
		}

		public TDestination Convert(ResolutionContext context)
		{
			// A fresh converter is built on every call; nothing is cached between conversions.
			ITypeConverter<TSource, TDestination> converter = _instantiator();

			return converter.Convert(context);
		}
	}
}
