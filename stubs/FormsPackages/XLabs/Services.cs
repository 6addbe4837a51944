// Stand-in for XLabs (Xam.Forms.Labs, Xam.Forms.Labs.Services): device, phone service and the IoC resolver.
using System;
using System.Collections.Generic;

namespace Xam.Forms.Labs
{
    public interface IDevice
    {
        Services.IPhoneService PhoneService { get; set; }
        IDisplay Display { get; }
        string Name { get; }
    }

    public interface IDisplay { }
}

namespace Xam.Forms.Labs.Services
{
    public interface IPhoneService
    {
        void DialNumber(string number);
    }

    public interface IResolver
    {
        T Resolve<T>() where T : class;
    }

    public interface IDependencyContainer
    {
        IDependencyContainer Register<T>(Func<IResolver, T> func) where T : class;
        IResolver GetResolver();
    }

    public class SimpleContainer : IDependencyContainer, IResolver
    {
        readonly Dictionary<Type, Func<IResolver, object>> services = new Dictionary<Type, Func<IResolver, object>>();

        public IDependencyContainer Register<T>(Func<IResolver, T> func) where T : class
        {
            services[typeof(T)] = func;
            return this;
        }

        public IResolver GetResolver() => this;

        public T Resolve<T>() where T : class => services.TryGetValue(typeof(T), out var f) ? (T)f(this) : null;
    }

    public static class Resolver
    {
        static IResolver resolver;

        public static void SetResolver(IResolver r) => resolver = r;

        public static T Resolve<T>() where T : class
            => (resolver ?? throw new InvalidOperationException("Resolver not set")).Resolve<T>();
    }
}
