// Stand-in for Caliburn.Micro 2.x's Execute and IoC (not served as that API): UI-thread marshalling through the
// application's dispatcher, and the service locator the bootstrapper fills in.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace Caliburn.Micro
{
    public static class Execute
    {
        private static Dispatcher Dispatcher => Application.Current?.Dispatcher;

        private static bool _withoutDispatcher;

        /// <summary>
        /// From now on every action runs at once on the calling thread, as with Caliburn.Micro's own method of this
        /// name for code run without a WPF application (the dispatcher paths below are then never compiled).
        /// </summary>
        public static void ResetWithoutDispatcher() => _withoutDispatcher = true;

        public static bool InDesignMode => DesignerProperties.GetIsInDesignMode(new DependencyObject());

        public static void OnUIThread(this System.Action action)
        {
            if (_withoutDispatcher)
                action();
            else
                OnUIThreadOnDispatcher(action);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void OnUIThreadOnDispatcher(System.Action action)
        {
            var dispatcher = Dispatcher;
            if (dispatcher == null || dispatcher.CheckAccess())
                action();
            else
                dispatcher.Invoke(action);
        }

        public static void BeginOnUIThread(this System.Action action)
        {
            if (_withoutDispatcher)
                action();
            else
                BeginOnUIThreadOnDispatcher(action);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void BeginOnUIThreadOnDispatcher(System.Action action)
        {
            var dispatcher = Dispatcher;
            if (dispatcher == null)
                action();
            else
                dispatcher.BeginInvoke(action);
        }

        public static Task OnUIThreadAsync(this System.Action action)
        {
            if (!_withoutDispatcher)
                return OnUIThreadAsyncOnDispatcher(action);
            action();
            return Task.FromResult(0);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static Task OnUIThreadAsyncOnDispatcher(System.Action action)
        {
            var dispatcher = Dispatcher;
            if (dispatcher == null || dispatcher.CheckAccess())
            {
                action();
                return Task.FromResult(0);
            }
            return dispatcher.InvokeAsync(action).Task;
        }
    }

    public static class IoC
    {
        public static Func<Type, string, object> GetInstance = (service, key) => throw new InvalidOperationException("IoC is not initialized.");
        public static Func<Type, IEnumerable<object>> GetAllInstances = service => throw new InvalidOperationException("IoC is not initialized.");
        public static Action<object> BuildUp = instance => throw new InvalidOperationException("IoC is not initialized.");

        public static T Get<T>(string key = null) => (T)GetInstance(typeof(T), key);

        public static IEnumerable<T> GetAll<T>() => GetAllInstances(typeof(T)).Cast<T>();
    }
}
