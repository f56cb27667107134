/*
 * Hosts one configuration screen at a time and picks it from the meter type of each activated
 * meter point. Once activated, the wrapper subscribes to the event aggregator. Each
 * ItemActivationEvent<MeterPoint> makes it activate the matching child and forward the same
 * message to that child; as a OneActive conductor it deactivates whichever child was active
 * before. Children are created on first use and hold a back-reference to this wrapper, through
 * which they read IsMeterPointConfig.
 */
using System.ComponentModel.Composition;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework.Events;
using Osprey.Common.Interfaces.Services;
using Osprey.Light.Client.Features.MeterPoints;

namespace Osprey.Light.Client.Features.Configuration
{
    /// <summary>
    /// Exported under three contract names so the same wrapper serves the meter point and template
    /// detail screens and the Get Started wizard's configuration step.
    /// </summary>
    [Export("Config.Detail,Templates.Detail,ConfigurationDetail.Detail", typeof(ConfigurationWrapperViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class ConfigurationWrapperViewModel:Conductor<IScreen>.Collection.OneActive,
        IHandle<ItemActivationEvent<MeterPoint>>
    {
        private readonly MeterPointRegistry _meterPointRegistry;
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// Resolved from the container on first access and kept afterwards; WrapperViewModel is set
        /// before the instance is returned, so the child never sees a null wrapper.
        /// </summary>
        private ConfigurationWorkspaceViewModel _nextGenVM;
        public ConfigurationWorkspaceViewModel NextGenVM
        {
            get
            {
                if (_nextGenVM == null)
                {
                    _nextGenVM = IoC.Get<ConfigurationWorkspaceViewModel>();
                    _nextGenVM.WrapperViewModel = this;
                }

                return _nextGenVM;
            }
        }
        /// <summary>
        /// Same lazy creation as NextGenVM, used for Vecto meter points.
        /// </summary>
        private VectoGraphConfigurationViewModel _vectoGraphVM;
        public VectoGraphConfigurationViewModel VectoGraphVM
        {
            get
            {
                if (_vectoGraphVM == null)
                {
                    _vectoGraphVM = IoC.Get<VectoGraphConfigurationViewModel>();
                    _vectoGraphVM.WrapperViewModel = this;
                }

                return _vectoGraphVM;
            }
        }

        /// <summary>
        /// Same lazy creation as NextGenVM, used for Provo meter points.
        /// </summary>
        private ProvoGraphConfigurationViewModel _provoGraphVM;
        public ProvoGraphConfigurationViewModel ProvoGraphVM
        {
            get
            {
                if (_provoGraphVM == null)
                {
                    _provoGraphVM = IoC.Get<ProvoGraphConfigurationViewModel>();
                    _provoGraphVM.WrapperViewModel = this;
                }

                return _provoGraphVM;
            }
        }

        /// <summary>
        /// Defaults to true; ConfigurationWorkspaceViewModel reads it to choose between its
        /// load-template and init-template busy messages.
        /// </summary>
        private bool _isMeterPointConfig = true;
        public bool IsMeterPointConfig
        {
            get
            {
                return _isMeterPointConfig;
            }

            set
            {
                _isMeterPointConfig = value;
                NotifyOfPropertyChange(() => IsMeterPointConfig);
            }
        }

        [ImportingConstructor]
        public ConfigurationWrapperViewModel(MeterPointRegistry meterPointRegistry,
                                             IEventAggregator eventAggregator)
        {
            _meterPointRegistry = meterPointRegistry;
            _eventAggregator = eventAggregator;
        }

        protected override void OnActivate()
        {
            base.OnActivate();
            // The title uses the null-meter-point text because no meter point is known until an
            // activation event arrives.
            DisplayName = string.Format(Light.Client.Assets.Resources.ApplicationStrings.ConfigurationWorkspaceView_DisplayNameFormat,
               Light.Client.Assets.Resources.ApplicationStrings.ConfigurationWorkspaceView_NullMeterPoint);

            // Subscribing here rather than in the constructor means activation events are handled
            // only after this screen has been activated.
            _eventAggregator.Subscribe(this);
        }

        public void Handle(ItemActivationEvent<MeterPoint> message)
        {
            // A null item goes to the generic workspace, the same screen used for VectoII,
            // VectoIII, VectoNode and Undefined meter types.
            if (message.EventArgs.Item == null)
            {
                ActivateItem(NextGenVM);
                NextGenVM.HandleWrapper(message);
            }
            else
            {
                MeterTypeEnum meterType = message.EventArgs.Item.AttachedMeterType;

                switch(meterType)
                {
                    case MeterTypeEnum.Vecto:
                        ActivateItem(VectoGraphVM);
                        VectoGraphVM.HandleWrapper(message);
                        break;
                    case MeterTypeEnum.Provo:
                        ActivateItem(ProvoGraphVM);
                        ProvoGraphVM.HandleWrapper(message);
                        break;
                    case MeterTypeEnum.VectoII:
                    case MeterTypeEnum.VectoIII:
                    case MeterTypeEnum.VectoNode:
                    case MeterTypeEnum.Undefined:
                        ActivateItem(NextGenVM);
                        NextGenVM.HandleWrapper(message);
                        break;
                    // Any other enum value throws NotImplementedException, whose message names the
                    // meter type of the registry's active meter point at that moment, not the type
                    // carried by the message.
                    default:
                        meterType = _meterPointRegistry.ActiveMeterPoint.AttachedMeterType;
                        throw new System.NotImplementedException(meterType.ToString());
                }

            }
        }
    }
}
