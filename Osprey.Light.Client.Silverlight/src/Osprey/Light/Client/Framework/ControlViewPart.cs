namespace Osprey.Light.Client.Framework {
    using System.ComponentModel.Composition;
    using Caliburn.Micro;
    using Osprey.Common.DataContracts.Framework;
    using Osprey.Common.Framework.Events;
    using Osprey.Common.Interfaces.Framework;

    /// <summary>
    /// A part of dialog which is responsible for displaying a control in the form.
    /// </summary>
    /// <typeparam name="TItem">The type of the item.</typeparam>
    public abstract class ControlViewPart<TItem> : Screen, IHandle<EditModeChangedEvent>
        where TItem : DataContractBase, new() {
        private bool isEnabled = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="ControlViewPart{TItem}"/> class.
        /// </summary>
        [ImportingConstructor]
        protected ControlViewPart(IEventAggregator events) {
            this.Events = events;
            this.IsEnabled = true;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is enabled.
        /// </summary>
        public bool IsEnabled {
            get {
                return isEnabled;
            }

            set {
                if (isEnabled != value) {
                    isEnabled = value;
                    this.NotifyOfPropertyChange(() => this.IsEnabled);
                }
            }
        }

        /// <summary>
        /// Gets the events.
        /// </summary>
        /// <value>The events.</value>
        public IEventAggregator Events { get; private set; }

        /// <summary>
        /// Handles the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        public void Handle(EditModeChangedEvent message) {
            if (message.Source is DetailViewPart<TItem>) {
                this.IsEnabled = message.EventArgs.NewEditMode == EditModeEnum.Update;
            }
        }

        protected override void OnActivate() {
            base.OnActivate();

            this.Events.Subscribe(this);
        }

        protected override void OnDeactivate(bool close) {
            this.Events.Unsubscribe(this);

            base.OnDeactivate(close);
        }
    }
}
