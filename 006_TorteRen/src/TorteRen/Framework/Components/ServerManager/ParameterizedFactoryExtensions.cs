/*
 * Adds parameterized factories to a SimpleInjector container.
 * EnableAutomaticParameterizedFactories must be called first: it attaches a FactoryProducts record
 * to the container and replaces the injection behavior. Registering factories and products then
 * fills that record. A factory call puts its arguments, keyed by parameter type, into a
 * thread-static dictionary and resolves the product; RuntimeArgumentBehavior routes the product's
 * constructor parameters of those types to that dictionary while all others come from the
 * container.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using SimpleInjector;
using SimpleInjector.Advanced;

namespace TorteRen.Framework.Components.ServerManager
{
    /// <summary>
    /// Parameterized factories for SimpleInjector: a factory interface (e.g. ITelbeliaFrameworkFactory) is
    /// implemented by a proxy that creates a registered factory product of the requested type (a Type
    /// argument or the generic argument) and hands the other arguments to the product's constructor
    /// parameters of the same type; the remaining parameters are resolved from the container.
    /// </summary>
    public static class ParameterizedFactoryExtensions
    {
        /// <summary>
        /// One FactoryProducts record per container, released together with the container.
        /// </summary>
        private static readonly ConditionalWeakTable<Container, FactoryProducts> Products = new ConditionalWeakTable<Container, FactoryProducts>();

        [ThreadStatic]
        private static Dictionary<Type, object> runtimeArguments;

        public static void EnableAutomaticParameterizedFactories(this ContainerOptions options)
        {
            var products = Products.GetValue(options.Container, _ => new FactoryProducts());
            // The default behavior is kept and used for every dependency that is not a runtime
            // argument.
            options.DependencyInjectionBehavior = new RuntimeArgumentBehavior(options.DependencyInjectionBehavior, products, options.Container);
        }

        public static void RegisterParameterizedFactory<TFactory>(this Container container) where TFactory : class
        {
            if (!typeof(TFactory).IsInterface)
                throw new ArgumentException($"The factory {typeof(TFactory)} must be an interface.");

            var products = GetProducts(container);
            // Every parameter type of every factory method, except Type, becomes a runtime
            // argument type for all products of this container.
            foreach (var parameter in typeof(TFactory).GetMethods().SelectMany(method => method.GetParameters()).Where(parameter => parameter.ParameterType != typeof(Type)))
                products.RuntimeArgumentTypes.Add(parameter.ParameterType);

            // The proxy is created when the factory is first resolved and then shared as a
            // singleton.
            container.RegisterSingleton(() =>
            {
                var factory = DispatchProxy.Create<TFactory, FactoryProxy>();
                ((FactoryProxy)(object)factory).Initialize(container, products);
                return factory;
            });
        }

        public static void RegisterFactoryProduct(this Container container, Type productType, Lifestyle lifestyle)
        {
            var products = GetProducts(container);
            container.Register(productType, productType, lifestyle);
            // The dictionary is used as a set; the value is always true.
            products.ProductTypes[productType] = true;
        }

        private static FactoryProducts GetProducts(Container container)
        {
            if (!Products.TryGetValue(container, out var products))
                throw new InvalidOperationException("Call container.Options.EnableAutomaticParameterizedFactories() first.");
            return products;
        }

        internal sealed class FactoryProducts
        {
            public ConcurrentDictionary<Type, bool> ProductTypes { get; } = new ConcurrentDictionary<Type, bool>();

            public HashSet<Type> RuntimeArgumentTypes { get; } = new HashSet<Type>();

            public ConcurrentDictionary<Type, InstanceProducer> RuntimeArgumentProducers { get; } = new ConcurrentDictionary<Type, InstanceProducer>();

            public bool IsRuntimeArgument(InjectionConsumerInfo consumer) =>
                ProductTypes.ContainsKey(consumer.ImplementationType) && RuntimeArgumentTypes.Contains(consumer.Target.TargetType);
        }

        private sealed class RuntimeArgumentBehavior : IDependencyInjectionBehavior
        {
            private readonly IDependencyInjectionBehavior defaultBehavior;
            private readonly FactoryProducts products;
            private readonly Container container;

            public RuntimeArgumentBehavior(IDependencyInjectionBehavior defaultBehavior, FactoryProducts products, Container container)
            {
                this.defaultBehavior = defaultBehavior;
                this.products = products;
                this.container = container;
            }

            public bool VerifyDependency(InjectionConsumerInfo dependency, out string errorMessage)
            {
                errorMessage = null;
                // Runtime arguments pass verification because they have no registration to verify.
                return products.IsRuntimeArgument(dependency) || defaultBehavior.VerifyDependency(dependency, out errorMessage);
            }

            public InstanceProducer GetInstanceProducer(InjectionConsumerInfo dependency, bool throwOnFailure)
            {
                if (!products.IsRuntimeArgument(dependency))
                    return defaultBehavior.GetInstanceProducer(dependency, throwOnFailure);

                var argumentType = dependency.Target.TargetType;
                // One transient producer per argument type is cached; each resolve reads the value
                // from the current thread's factory call.
                return products.RuntimeArgumentProducers.GetOrAdd(argumentType, type => new InstanceProducer(type,
                    Lifestyle.Transient.CreateRegistration(type, () => GetRuntimeArgument(type), container)));
            }

            private static object GetRuntimeArgument(Type type)
            {
                // Resolving a product directly from the container, outside a factory call, ends
                // here with an exception.
                if (runtimeArguments == null || !runtimeArguments.TryGetValue(type, out var value))
                    throw new ActivationException($"{type} is only supplied by a parameterized factory call.");
                return value;
            }
        }

        /// <summary>The implementation of the factory interface.</summary>
        public class FactoryProxy : DispatchProxy
        {
            private Container container;
            private FactoryProducts products;

            internal void Initialize(Container factoryContainer, FactoryProducts factoryProducts)
            {
                container = factoryContainer;
                products = factoryProducts;
            }

            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                var parameters = targetMethod.GetParameters();
                var typeIndex = Array.FindIndex(parameters, parameter => parameter.ParameterType == typeof(Type));
                // The product type comes from a Type argument if there is one, else from the first
                // generic argument, else from the return type; for T Create<T>(string name) it is
                // T.
                var productType = typeIndex >= 0 ? (Type)args[typeIndex] : targetMethod.GetGenericArguments().FirstOrDefault() ?? targetMethod.ReturnType;

                if (productType == null || !products.ProductTypes.ContainsKey(productType))
                    throw new ActivationException($"The type {productType} is not registered as a factory product.");

                var outerArguments = runtimeArguments;
                // A nested factory call starts from a copy of the outer arguments, so the outer
                // dictionary stays unchanged and its values remain visible inside.
                runtimeArguments = outerArguments == null ? new Dictionary<Type, object>() : new Dictionary<Type, object>(outerArguments);
                for (var ii = 0; ii < parameters.Length; ii++)
                {
                    if (ii != typeIndex)
                        runtimeArguments[parameters[ii].ParameterType] = args[ii];
                }

                try
                {
                    return container.GetInstance(productType);
                }
                finally
                {
                    // Restoring the outer arguments in finally keeps them correct for the outer
                    // call even when resolution throws.
                    runtimeArguments = outerArguments;
                }
            }
        }
    }
}
