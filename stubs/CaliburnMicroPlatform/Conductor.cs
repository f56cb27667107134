// Stand-in for Caliburn.Micro 2.x's conductors (not served as that API): Conductor<T> with one active item,
// Collection.OneActive and Collection.AllActive, and the close strategy they use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace Caliburn.Micro
{
    public interface ICloseStrategy<T>
    {
        void Execute(IEnumerable<T> toClose, Action<bool, IEnumerable<T>> callback);
    }

    public class DefaultCloseStrategy<T> : ICloseStrategy<T>
    {
        private readonly bool _closeConductedItemsWhenConductorCannotClose;

        public DefaultCloseStrategy(bool closeConductedItemsWhenConductorCannotClose = false)
        {
            _closeConductedItemsWhenConductorCannotClose = closeConductedItemsWhenConductorCannotClose;
        }

        public void Execute(IEnumerable<T> toClose, Action<bool, IEnumerable<T>> callback)
        {
            var closable = new List<T>();
            var all = true;
            foreach (var item in toClose)
            {
                var canClose = true;
                // This stub reads the guard's answer once CanClose returns, so a guard that calls
                // back later counts as closable; Caliburn.Micro waits for each callback before
                // asking the next.
                if (item is IGuardClose guard)
                    guard.CanClose(result => canClose = result);
                if (canClose)
                    closable.Add(item);
                all &= canClose;
            }
            callback(all, _closeConductedItemsWhenConductorCannotClose || all ? closable : new List<T>());
        }
    }

    public abstract class ConductorBase<T> : Screen, IConductor, IParent<T> where T : class
    {
        private ICloseStrategy<T> _closeStrategy;

        public ICloseStrategy<T> CloseStrategy
        {
            get => _closeStrategy ?? (_closeStrategy = new DefaultCloseStrategy<T>());
            set => _closeStrategy = value;
        }

        void IConductor.ActivateItem(object item) => ActivateItem((T)item);

        void IConductor.DeactivateItem(object item, bool close) => DeactivateItem((T)item, close);

        IEnumerable IParent.GetChildren() => GetChildren();

        public abstract IEnumerable<T> GetChildren();

        public abstract void ActivateItem(T item);

        public abstract void DeactivateItem(T item, bool close);

        public event EventHandler<ActivationProcessedEventArgs> ActivationProcessed;

        protected virtual void OnActivationProcessed(T item, bool success)
        {
            if (item == null)
                return;
            ActivationProcessed?.Invoke(this, new ActivationProcessedEventArgs { Item = item, Success = success });
        }

        protected virtual T EnsureItem(T newItem)
        {
            if (newItem is IChild node && node.Parent != this)
                node.Parent = this;
            return newItem;
        }
    }

    public abstract class ConductorBaseWithActiveItem<T> : ConductorBase<T>, IConductActiveItem where T : class
    {
        private T _activeItem;

        public T ActiveItem
        {
            get => _activeItem;
            set => ActivateItem(value);
        }

        object IHaveActiveItem.ActiveItem
        {
            get => ActiveItem;
            set => ActiveItem = (T)value;
        }

        protected virtual void ChangeActiveItem(T newItem, bool closePrevious)
        {
            (_activeItem as IDeactivate)?.Deactivate(closePrevious);
            newItem = EnsureItem(newItem);
            if (IsActive)
                (newItem as IActivate)?.Activate();
            _activeItem = newItem;
            NotifyOfPropertyChange(nameof(ActiveItem));
            OnActivationProcessed(_activeItem, true);
        }
    }

    public partial class Conductor<T> : ConductorBaseWithActiveItem<T> where T : class
    {
        public override void ActivateItem(T item)
        {
            if (item != null && item.Equals(ActiveItem))
            {
                if (IsActive)
                {
                    (item as IActivate)?.Activate();
                    OnActivationProcessed(item, true);
                }
                return;
            }
            CloseStrategy.Execute(new[] { ActiveItem }.Where(x => x != null), (canClose, items) =>
            {
                if (canClose)
                    ChangeActiveItem(item, true);
                else
                    OnActivationProcessed(item, false);
            });
        }

        public override void DeactivateItem(T item, bool close)
        {
            if (item == null || !item.Equals(ActiveItem))
                return;
            CloseStrategy.Execute(new[] { ActiveItem }, (canClose, items) =>
            {
                if (canClose)
                    ChangeActiveItem(default(T), close);
            });
        }

        public override void CanClose(Action<bool> callback)
        {
            CloseStrategy.Execute(new[] { ActiveItem }.Where(x => x != null), (canClose, items) => callback(canClose));
        }

        protected override void OnActivate() => (ActiveItem as IActivate)?.Activate();

        protected override void OnDeactivate(bool close) => (ActiveItem as IDeactivate)?.Deactivate(close);

        public override IEnumerable<T> GetChildren() => new[] { ActiveItem }.Where(x => x != null);

        public partial class Collection
        {
            public class OneActive : ConductorBaseWithActiveItem<T>
            {
                private readonly BindableCollection<T> _items = new BindableCollection<T>();

                public OneActive()
                {
                    _items.CollectionChanged += (s, e) =>
                    {
                        // Removed items keep this conductor as Parent in this stub; Caliburn.Micro
                        // sets Parent to null on removal and re-parents every item on a reset.
                        if (e.NewItems != null)
                            foreach (var item in e.NewItems.OfType<IChild>())
                                item.Parent = this;
                    };
                }

                public IObservableCollection<T> Items => _items;

                public override IEnumerable<T> GetChildren() => _items;

                public override void ActivateItem(T item)
                {
                    if (item != null && item.Equals(ActiveItem))
                    {
                        if (IsActive)
                        {
                            (item as IActivate)?.Activate();
                            OnActivationProcessed(item, true);
                        }
                        return;
                    }
                    ChangeActiveItem(item, false);
                }

                public override void DeactivateItem(T item, bool close)
                {
                    if (item == null)
                        return;
                    if (!close)
                    {
                        (item as IDeactivate)?.Deactivate(false);
                        return;
                    }
                    CloseStrategy.Execute(new[] { item }, (canClose, closable) =>
                    {
                        if (canClose)
                            CloseItemCore(item);
                    });
                }

                private void CloseItemCore(T item)
                {
                    if (item.Equals(ActiveItem))
                    {
                        var index = _items.IndexOf(item);
                        var next = DetermineNextItemToActivate(_items, index);
                        ChangeActiveItem(next, true);
                    }
                    else
                    {
                        (item as IDeactivate)?.Deactivate(true);
                    }
                    _items.Remove(item);
                }

                protected virtual T DetermineNextItemToActivate(IList<T> list, int lastIndex)
                {
                    var toRemoveAt = lastIndex - 1;
                    if (toRemoveAt == -1 && list.Count > 1)
                        return list[1];
                    if (toRemoveAt > -1 && toRemoveAt < list.Count - 1)
                        return list[toRemoveAt];
                    return default(T);
                }

                public override void CanClose(Action<bool> callback)
                {
                    CloseStrategy.Execute(_items.ToList(), (canClose, closable) =>
                    {
                        // This stub deactivates and removes every closable item even when all can
                        // close, and leaves ActiveItem as it was; Caliburn.Micro does so only when
                        // some item refuses, after moving ActiveItem off a closed one.
                        foreach (var item in closable.ToList())
                        {
                            (item as IDeactivate)?.Deactivate(true);
                            _items.Remove(item);
                        }
                        callback(canClose);
                    });
                }

                protected override void OnActivate() => (ActiveItem as IActivate)?.Activate();

                protected override void OnDeactivate(bool close)
                {
                    if (close)
                    {
                        foreach (var item in _items.OfType<IDeactivate>().ToList())
                            item.Deactivate(true);
                        _items.Clear();
                    }
                    else
                    {
                        (ActiveItem as IDeactivate)?.Deactivate(false);
                    }
                }

                protected override T EnsureItem(T newItem)
                {
                    if (newItem == null)
                        return null;
                    if (!_items.Contains(newItem))
                        _items.Add(newItem);
                    return base.EnsureItem(newItem);
                }
            }

            public class AllActive : ConductorBase<T>
            {
                private readonly BindableCollection<T> _items = new BindableCollection<T>();
                private readonly bool _openPublicItems;

                public AllActive(bool openPublicItems) : this()
                {
                    // The flag is stored and never read here; Caliburn.Micro's AllActive adds and
                    // activates the conductor's public T properties when it initializes.
                    _openPublicItems = openPublicItems;
                }

                public AllActive()
                {
                    _items.CollectionChanged += (s, e) =>
                    {
                        if (e.NewItems != null)
                            foreach (var item in e.NewItems.OfType<IChild>())
                                item.Parent = this;
                    };
                }

                public IObservableCollection<T> Items => _items;

                public override IEnumerable<T> GetChildren() => _items;

                protected override void OnActivate()
                {
                    foreach (var item in _items.OfType<IActivate>().ToList())
                        item.Activate();
                }

                protected override void OnDeactivate(bool close)
                {
                    foreach (var item in _items.OfType<IDeactivate>().ToList())
                        item.Deactivate(close);
                    if (close)
                        _items.Clear();
                }

                public override void CanClose(Action<bool> callback)
                {
                    CloseStrategy.Execute(_items.ToList(), (canClose, closable) =>
                    {
                        foreach (var item in closable.ToList())
                        {
                            (item as IDeactivate)?.Deactivate(true);
                            _items.Remove(item);
                        }
                        callback(canClose);
                    });
                }

                public override void ActivateItem(T item)
                {
                    if (item == null)
                        return;
                    item = EnsureItem(item);
                    if (IsActive)
                        (item as IActivate)?.Activate();
                    OnActivationProcessed(item, true);
                }

                public override void DeactivateItem(T item, bool close)
                {
                    if (item == null)
                        return;
                    if (close)
                    {
                        CloseStrategy.Execute(new[] { item }, (canClose, closable) =>
                        {
                            if (canClose)
                            {
                                (item as IDeactivate)?.Deactivate(true);
                                _items.Remove(item);
                            }
                        });
                    }
                    else
                    {
                        (item as IDeactivate)?.Deactivate(false);
                    }
                }

                protected override T EnsureItem(T newItem)
                {
                    if (!_items.Contains(newItem))
                        _items.Add(newItem);
                    return base.EnsureItem(newItem);
                }
            }
        }
    }
}
