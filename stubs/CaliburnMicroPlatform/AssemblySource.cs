// Stand-in for Caliburn.Micro 2.x's AssemblySource and SimpleContainer (not served as that API): the assemblies
// the bootstrapper selected, and a small container of instances, singletons and per-request registrations.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Caliburn.Micro
{
    public static class AssemblySource
    {
        public static readonly IObservableCollection<Assembly> Instance = new BindableCollection<Assembly>();
    }

    public class SimpleContainer
    {
        private readonly List<(Type Service, string Key, Func<SimpleContainer, object> Factory)> _entries = new List<(Type, string, Func<SimpleContainer, object>)>();

        public void Instance<TService>(TService instance) => Register(typeof(TService), null, c => instance);

        public void Singleton<TImplementation>(string key = null) => Singleton<TImplementation, TImplementation>(key);

        public void Singleton<TService, TImplementation>(string key = null)
        {
            object singleton = null;
            Register(typeof(TService), key, c => singleton ?? (singleton = c.BuildInstance(typeof(TImplementation))));
        }

        public void PerRequest<TService, TImplementation>(string key = null)
            => Register(typeof(TService), key, c => c.BuildInstance(typeof(TImplementation)));

        private void Register(Type service, string key, Func<SimpleContainer, object> factory) => _entries.Add((service, key, factory));

        public object GetInstance(Type service, string key)
        {
            // A null key here matches any key, and the first matching registration wins.
            // Caliburn.Micro prefers unkeyed entries and throws when one service and key hold
            // several registrations.
            var entry = _entries.FirstOrDefault(e => (service == null || e.Service == service) && (key == null || e.Key == key));
            if (entry.Factory != null)
                return entry.Factory(this);
            return service != null && !service.IsAbstract && !service.IsInterface ? BuildInstance(service) : null;
        }

        public IEnumerable<object> GetAllInstances(Type service)
            => _entries.Where(e => e.Service == service).Select(e => e.Factory(this)).ToList();

        public void BuildUp(object instance)
        {
            foreach (var property in instance.GetType().GetProperties().Where(p => p.CanWrite && p.PropertyType.IsInterface))
            {
                var value = _entries.Any(e => e.Service == property.PropertyType) ? GetInstance(property.PropertyType, null) : null;
                if (value != null)
                    property.SetValue(instance, value, null);
            }
        }

        private object BuildInstance(Type type)
        {
            var constructor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).First();
            var args = constructor.GetParameters().Select(p => GetInstance(p.ParameterType, null)).ToArray();
            return constructor.Invoke(args);
        }
    }
}
