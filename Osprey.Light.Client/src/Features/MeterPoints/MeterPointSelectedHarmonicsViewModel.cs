using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Light.Client.Features.Shell;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Interfaces;
using Osprey.Light.Client.Features.MeterPoints.Interfaces;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using System.Linq;


namespace Osprey.Light.Client.Features.MeterPoints
{
    /// <summary>
    /// Lists 64 harmonic and 64 interharmonic rows for one meter point and ticks the rows whose bit
    /// is set in the point's masks.
    /// </summary>
    public class MeterPointSelectedHarmonicsViewModel : Screen
    {
        private MeterPoint _meterPoint;
        private BindableCollection<HarmonicsModel> _harmonics = new BindableCollection<HarmonicsModel>();
        private BindableCollection<HarmonicsModel> _interHarmonics = new BindableCollection<HarmonicsModel>();

        public MeterPointSelectedHarmonicsViewModel()
        {
            // Row i stands for bit i of the 64-bit mask, so both lists must hold exactly numbers 0
            // to 63 or the lookups in PopulateHarmonics throw.
            for (var i = 0; i < 64; i++)
                Harmonics.Add(new HarmonicsModel(i,false));
            for (var i = 0; i < 64; i++)
                Interharmonics.Add(new HarmonicsModel(i,true));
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
                _meterPoint = value;
                // Runs before the change notification, so the rows are already ticked when
                // bindings re-read MeterPoint; a null point throws here.
                PopulateHarmonics();
                NotifyOfPropertyChange(() => MeterPoint);
            }
        }

        public bool CanChangeHarmonicMask
        {
            get { return true; }
        }


        public void ChangeHarmonicMask()
        {
            var registry = IoC.Get<MeterPointRegistry>();
            registry.ActiveMeterPoint = this.MeterPoint;
            var shell = IoC.Get<IOspreyShell>() as ShellViewModel;
            shell.ShowChangeHarmonicsMask();
        }

        /// <summary>
        /// Sets every flag from the point's masks, so rows ticked for an earlier meter point are
        /// cleared after switching.
        /// </summary>
        private void PopulateHarmonics()
        {
            long mask = MeterPoint.HarmonicMask;
            // Walks the mask from the lowest bit: bit i enables row i. Example: mask 0b101 ticks
            // harmonics 0 and 2.
            Enumerable.Range(0, 64).Aggregate(mask, (acc, item) =>
            {
                var result = acc & 0x01;
                Harmonics.First(h => h.HarmonicNumber == item).IsHarmonicEnabled = result == 1;
                // Arithmetic shift on a long copies the sign bit, which is harmless here because
                // exactly 64 bits are read.
                return acc >> 1;
            });

            mask = MeterPoint.InterHarmonicMask;
            Enumerable.Range(0, 64).Aggregate(mask, (acc, item) =>
            {
                var result = acc & 0x01;
                Interharmonics.First(h => h.HarmonicNumber == item).IsHarmonicEnabled = result == 1;
                return acc >> 1;
            });
        }
        
    }

    public class HarmonicsModel : PropertyChangedBase
    {
        private bool _isHarmonicEnabled;
        private float _harmonicNumber;
        private bool _isInterharmonic;

        /// <summary>
        /// The integer number is stored as a float; an interharmonic row shows it with ".5"
        /// appended.
        /// </summary>
        public HarmonicsModel(int harmonicNumber,bool isInterharmonic)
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
            get
            {
                return _harmonicNumber;
            }
            set
            {
                _harmonicNumber = value;
                NotifyOfPropertyChange(() => HarmonicNumber);
            }
        }

        public string HarmonicNumberText
        {
            get
            {
                if (_isInterharmonic)
                {
                    // Interharmonic row 3 is shown as "3.5", the point between harmonics 3 and 4.
                    return string.Format("{0}.5", _harmonicNumber);
                }
                return _harmonicNumber.ToString();
            }
        }
    }

}
