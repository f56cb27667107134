// Stand-in for Caliburn.Micro 2.x's screen model (not served as that API): ViewAware, Screen and the
// activation/deactivation/close interfaces, synchronous as in 2.x.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Caliburn.Micro
{
    public interface IHaveDisplayName { string DisplayName { get; set; } }

    public class ActivationEventArgs : EventArgs { public bool WasInitialized { get; set; } }

    public class DeactivationEventArgs : EventArgs { public bool WasClosed { get; set; } }

    public class ActivationProcessedEventArgs : EventArgs
    {
        public object Item { get; set; }
        public bool Success { get; set; }
    }

    public class ViewAttachedEventArgs : EventArgs
    {
        public object View { get; set; }
        public object Context { get; set; }
    }

    public interface IActivate
    {
        bool IsActive { get; }
        void Activate();
        event EventHandler<ActivationEventArgs> Activated;
    }

    public interface IDeactivate
    {
        event EventHandler<DeactivationEventArgs> AttemptingDeactivation;
        void Deactivate(bool close);
        event EventHandler<DeactivationEventArgs> Deactivated;
    }

    public interface IClose { void TryClose(bool? dialogResult = null); }

    public interface IGuardClose : IClose { void CanClose(Action<bool> callback); }

    public interface IChild { object Parent { get; set; } }

    public interface IParent { IEnumerable GetChildren(); }

    public interface IParent<out T> : IParent { new IEnumerable<T> GetChildren(); }

    public interface IHaveActiveItem { object ActiveItem { get; set; } }

    public interface IConductor : IParent, INotifyPropertyChangedEx
    {
        void ActivateItem(object item);
        void DeactivateItem(object item, bool close);
        event EventHandler<ActivationProcessedEventArgs> ActivationProcessed;
    }

    public interface IConductActiveItem : IConductor, IHaveActiveItem { }

    public interface IScreen : IHaveDisplayName, IActivate, IDeactivate, IGuardClose, INotifyPropertyChangedEx { }

    public interface IViewAware
    {
        void AttachView(object view, object context = null);
        object GetView(object context = null);
        event EventHandler<ViewAttachedEventArgs> ViewAttached;
    }

    public class ViewAware : PropertyChangedBase, IViewAware
    {
        public static readonly object DefaultContext = new object();

        public ViewAware()
        {
            Views = new Dictionary<object, object>();
        }

        protected IDictionary<object, object> Views { get; }

        public event EventHandler<ViewAttachedEventArgs> ViewAttached;

        void IViewAware.AttachView(object view, object context)
        {
            // A window made to host the view the model has (as Telerik's window manager makes) becomes its view, as
            // Caliburn's generated views do; the hooks below ran for the view it hosts.
            var hosting = view is System.Windows.Controls.ContentControl host && host.Content != null && host.Content == GetView(context);
            Views[context ?? DefaultContext] = view;
            if (hosting)
                return;
            OnViewAttached(view, context);
            ViewAttached?.Invoke(this, new ViewAttachedEventArgs { View = view, Context = context });
            if (view is FrameworkElement element)
            {
                // As Caliburn.Micro 2.x: once, on the view's first load, OnViewLoaded and then OnViewReady.
                RoutedEventHandler loaded = null;
                loaded = (s, e) =>
                {
                    element.Loaded -= loaded;
                    OnViewLoaded(view);
                    // This stub calls OnViewReady straight after OnViewLoaded; Caliburn.Micro
                    // waits for the view's next layout update and, for an inactive screen, for its
                    // activation.
                    OnViewReady(view);
                };
                if (element.IsLoaded)
                    loaded(element, null);
                else
                    element.Loaded += loaded;
            }
        }

        protected virtual void OnViewAttached(object view, object context) { }

        protected virtual void OnViewLoaded(object view) { }

        protected virtual void OnViewReady(object view) { }

        public virtual object GetView(object context = null)
        {
            Views.TryGetValue(context ?? DefaultContext, out var view);
            return view;
        }
    }

    public class Screen : ViewAware, IScreen, IChild
    {
        private object _parent;
        private string _displayName;
        private bool _isActive;
        private bool _isInitialized;

        public Screen()
        {
            _displayName = GetType().FullName;
        }

        public virtual object Parent
        {
            get => _parent;
            set { _parent = value; NotifyOfPropertyChange(nameof(Parent)); }
        }

        public virtual string DisplayName
        {
            get => _displayName;
            set { _displayName = value; NotifyOfPropertyChange(nameof(DisplayName)); }
        }

        public bool IsActive
        {
            get => _isActive;
            private set { _isActive = value; NotifyOfPropertyChange(nameof(IsActive)); }
        }

        public bool IsInitialized
        {
            get => _isInitialized;
            private set { _isInitialized = value; NotifyOfPropertyChange(nameof(IsInitialized)); }
        }

        public virtual event EventHandler<ActivationEventArgs> Activated;
        public virtual event EventHandler<DeactivationEventArgs> AttemptingDeactivation;
        public virtual event EventHandler<DeactivationEventArgs> Deactivated;

        public void Activate()
        {
            if (IsActive)
                return;
            var initialized = false;
            if (!IsInitialized)
            {
                IsInitialized = initialized = true;
                OnInitialize();
            }
            IsActive = true;
            OnActivate();
            Activated?.Invoke(this, new ActivationEventArgs { WasInitialized = initialized });
        }

        protected virtual void OnInitialize() { }

        protected virtual void OnActivate() { }

        public void Deactivate(bool close)
        {
            if (IsActive || (IsInitialized && close))
            {
                AttemptingDeactivation?.Invoke(this, new DeactivationEventArgs { WasClosed = close });
                IsActive = false;
                OnDeactivate(close);
                Deactivated?.Invoke(this, new DeactivationEventArgs { WasClosed = close });
                if (close)
                    Views.Clear();
            }
        }

        protected virtual void OnDeactivate(bool close) { }

        public virtual void CanClose(Action<bool> callback)
        {
            callback(true);
        }

        public virtual void TryClose(bool? dialogResult = null)
        {
            Execute.OnUIThread(() =>
            {
                if (Parent is IConductor conductor)
                    conductor.DeactivateItem(this, true);
                else
                    CloseWindow(dialogResult);
            });
        }

        // Apart, so that a screen in a conductor closes without loading WPF (Mono).
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CloseWindow(bool? dialogResult)
        {
            foreach (var view in Views.Values.ToList())
            {
                var window = view as Window ?? (view as DependencyObject != null ? Window.GetWindow((DependencyObject)view) : null);
                // A view that is neither a window nor inside one is skipped here; Caliburn.Micro
                // also closes a view with an IsOpen property, such as a Popup, by setting it to
                // false.
                if (window == null)
                    continue;
                if (dialogResult != null && window.IsLoaded && System.Windows.Interop.ComponentDispatcher.IsThreadModal)
                    window.DialogResult = dialogResult;
                else
                    window.Close();
                return;
            }
        }
    }
}

namespace Caliburn.Micro
{
    public static class ScreenExtensions
    {
        public static void TryActivate(this object potentialActivatable) => (potentialActivatable as IActivate)?.Activate();

        public static void TryDeactivate(this object potentialDeactivatable, bool close) => (potentialDeactivatable as IDeactivate)?.Deactivate(close);

        public static void CloseItem(this IConductor conductor, object item) => conductor.DeactivateItem(item, true);

        public static void CloseItem<T>(this ConductorBase<T> conductor, T item) where T : class => conductor.DeactivateItem(item, true);
    }
}
