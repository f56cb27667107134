/*
 * Shows which of 64 harmonics and 64 interharmonics are enabled for one meter point, with each
 * flag derived from the point's two 64-bit masks. The constructor creates entries numbered 0 to 63
 * in each list. Assigning MeterPoint then sets each entry's flag from bit n of the matching mask.
 * ChangeHarmonicMask hands the point to the registry and asks the shell to show its
 * change-harmonics-mask screen.
 */
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Light.Client.Interfaces;
using Osprey.Light.Client.Features.Shell;
using System.Linq;
using System;
namespace Osprey.Light.Client.Features.MeterPoints
{
    public class MeterPointSelectedHarmonicsViewModel : Screen
    {
        private MeterPoint _meterPoint;
        private BindableCollection<HarmonicsModel> _harmonics = new BindableCollection<HarmonicsModel>();
        private BindableCollection<HarmonicsModel> _interHarmonics = new BindableCollection<HarmonicsModel>();

        public MeterPointSelectedHarmonicsViewModel()
        {
            for (var i = 0; i < 64; i++)
            {
                Harmonics.Add(new HarmonicsModel(i, false));
            }
            for (var i = 0; i < 64; i++)
            {
                Interharmonics.Add(new HarmonicsModel(i, true));
            }
        }

        public BindableCollection<HarmonicsModel> Harmonics
        {
            get { return _harmonics; }

            set
            {
                _harmonics = value;
                NotifyOfPropertyChange(() => Harmonics);
            }
        }
        public BindableCollection<HarmonicsModel> Interharmonics
        {
            get { return _interHarmonics; }

            set
            {
                _interHarmonics = value;
                NotifyOfPropertyChange(() => Interharmonics);
            }

        }

        public MeterPoint MeterPoint
        {
            get { return _meterPoint; }
            set
            {
                // Assigned before PopulateHarmonics, which reads the masks through the MeterPoint
                // property, so the value must not be null.
                _meterPoint = value;
                // Every flag is set from the new point's masks, so assigning a second meter point
                // replaces earlier enabled flags.
                PopulateHarmonics();
                NotifyOfPropertyChange(() => MeterPoint);
            }
        }

        public bool CanChangeHarmonicMask { get { return true; } }

        public void ChangeHarmonicMask()
        {
            // The registry's active point is set before the shell screen is shown, so it already
            // holds this view's point when that screen opens.
            IoC.Get<MeterPointRegistry>().ActiveMeterPoint = MeterPoint;
            (IoC.Get<IOspreyShell>() as ShellViewModel).ShowChangeHarmonicsMask();
        }

        /// <summary>
        /// Bit n of each mask sets the flag of entry n; for example, HarmonicMask 6 (binary 110)
        /// enables harmonics 1 and 2. First needs every number from 0 to 63 to be present, which
        /// the constructor provides unless a setter swaps in another collection.
        /// </summary>
        void PopulateHarmonics()
        {
            var harmonicmask = MeterPoint.HarmonicMask;
            Enumerable.Range(0, 64).Aggregate(harmonicmask, (acc, item) =>
            {
                Harmonics.First(h => h.HarmonicNumber == item).IsHarmonicEnabled = (acc & 0x0000000000000001) == 1;
                return acc >> 1;
            });

            var inharmonicmask = MeterPoint.InterHarmonicMask;
            Enumerable.Range(0, 64).Aggregate(inharmonicmask, (acc, item) =>
            {
                Interharmonics.First(h => h.HarmonicNumber == item).IsHarmonicEnabled = (acc & 0x0000000000000001) == 1;
                return acc >> 1;
            });

        }

    }

    /// <summary>
    /// One display row: a number, whether that number is enabled, and whether it is shown as an
    /// interharmonic.
    /// </summary>
    public class HarmonicsModel : PropertyChangedBase
    {
        private bool _isHarmonicEnabled;
        /// <summary>
        /// Stored as a float although it is built from whole numbers; the half step appears only in
        /// the display text.
        /// </summary>
        private float _harmonicNumber;
        private bool _isInterharmonic;
        public HarmonicsModel(int harmonicNumber, bool isInterharmonic )
        {
            HarmonicNumber = harmonicNumber;
            _isInterharmonic = isInterharmonic;
        }

        public bool IsHarmonicEnabled
        {
            get { return _isHarmonicEnabled; }
            set
            {
                _isHarmonicEnabled = value;
                NotifyOfPropertyChange(()=>IsHarmonicEnabled);
            }
        }
        public float HarmonicNumber
        {
            get { return _harmonicNumber; }
            set
            {
                _harmonicNumber = value;
                NotifyOfPropertyChange(() => HarmonicNumber);
            }
        }

        /// <summary>
        /// Interharmonic entries read as n.5, so 3 becomes 3.5; other entries show the plain number
        /// through float's ToString.
        /// </summary>
        public string HarmonicNumberText
        {
            get {
                if (_isInterharmonic)
                    return string.Format("{0}.5", _harmonicNumber);
                return _harmonicNumber.ToString();
            }
        }
    }
}
