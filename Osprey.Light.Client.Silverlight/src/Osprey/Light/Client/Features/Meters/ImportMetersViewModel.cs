/*
 * Lets the user pick meter key files, shows each file's serial number and then registers all the
 * picked meters on the main server. Browse and Register start Caliburn coroutines that yield web
 * service results and resume only after each one completes. _fileNames and ListMetersCollection
 * are filled together: each accepted file path is stored, and the serial the service read from
 * that file is added in the same order. The serial list raises CollectionChanged on every change,
 * which refreshes CanRegister and CanClearList, so the Register and Clear buttons are enabled only
 * while at least one serial is listed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Features.MeterPoints;
using Osprey.Light.Client.Features.Meters.Interfaces;
using Osprey.Light.Client.Framework;
using ServerGatewayTypes = Osprey.Common.DataContracts.Constants.ServerGatewayTypes;

namespace Osprey.Light.Client.Features.Meters
{
    /// <summary>
    /// View Model for the ImportMetersView
    /// </summary>
    [Export("ImportMeters.Detail", typeof(ImportMetersViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class ImportMetersViewModel : DetailViewPart<Meter>, IImportMetersViewModel
    {
        #region Constructors

        /// <summary>
        /// The CollectionChanged handler is attached here, so every later add or clear of the
        /// serial list updates the button state without other code doing it.
        /// </summary>
        [ImportingConstructor]
        public ImportMetersViewModel(IEventAggregator events, MeterPointRegistry meterPointRegistry)
            : base(events)
        {
            MeterImportCollection = new BindableCollection<Meter>();
            MeterPointRegistry = meterPointRegistry;
            ListMetersCollection = new BindableCollection<string>();
            ListMetersCollection.CollectionChanged += ListMetersCollection_CollectionChanged;
            DisplayName = ApplicationStrings.ImportMeters_Title;
        }
        #endregion

        #region Properties

        /// <summary>
        /// The collection of Meters being imported
        /// </summary>
        public BindableCollection<Meter> MeterImportCollection { get; private set; }

        /// <summary>
        /// Use local collection of SerialNumbers to fix databinding issues
        /// </summary>
        public BindableCollection<string> ListMetersCollection { get; private set; }

        /// <summary>
        /// Setting dependant buttons.
        /// </summary>
        public bool CanRegister
        {
            // Any is true once one serial has been added, and false again after ClearList or a
            // successful registration.
            get { return ListMetersCollection != null && ListMetersCollection.Any(); }
        }

        public bool CanClearList
        {
            get { return CanRegister; }
        }

        #endregion

        #region Fields

        /// <summary>
        /// Paths of the accepted files. BrowseAsync uses them to skip files already added, and
        /// RegisterAsync uses them to read the file bytes again.
        /// </summary>
        private List<string> _fileNames = new List<string>();

        #endregion

        private MeterPointRegistry MeterPointRegistry { get; set; }
        #region Methods

        public void Browse()
        {
            // FilterIndex counts from 1, so the key-file filter is the one selected when the
            // dialog opens.
            var openFileDialog = new OpenFileDialog {Filter = "Key Files (.key)|*.key|All Files (*.*)|*.*", FilterIndex = 1, Multiselect = true};

			// ShowDialog returns a nullable bool, so a cancelled dialog starts nothing.
			if (openFileDialog.ShowDialog() == true)
				BrowseAsync(openFileDialog.FileNames).Run();
        }

        public void Register()
        {
            RegisterAsync().Run();
        }

		/// <summary>
		/// Both collections are cleared together, so the cleared files can be browsed and added
		/// again.
		/// </summary>
		public void ClearList()
		{
			try
			{
				ListMetersCollection.Clear();
				_fileNames.Clear();
			}
			catch (Exception ex)
			{
				ErrorHelper.ShowErrorDialog(ex);
			}
		}

        private IEnumerable<IResult> BrowseAsync(IEnumerable<string> transactionList)
        {
            var fileExists = false;
				foreach (var name in transactionList)
			    {
			        // The match is on the path string, so a file that is already listed gets no
			        // second service call and no duplicate serial.
			        if(_fileNames.Contains(name))
			            continue;

			        var serialNumber = string.Empty;
			        // The whole file is read on the client and its bytes go to the service, which
			        // returns the serial. The callback sets both locals, and the lines after this
			        // yield read them once the coroutine resumes.
			        yield return new WebServiceResult<string>(
			            s => s.GetMeterSerialFromMeterFile(File.ReadAllBytes(name)),
			            e =>
			                {
			                    fileExists = ErrorHelper.EnsureExecuteOK(e);
			                    serialNumber = e.Result;
			                });
                    // A failed lookup ends the coroutine, so the files after it in the selection
                    // are not processed. Files added before it stay listed.
                    if (!fileExists)
                        yield break;

					// The path is stored before its serial, so when CollectionChanged fires both
					// lists already have the same length.
					_fileNames.Add(name);

                    ListMetersCollection.Add(serialNumber);
			    }

	    }

        private IEnumerable<IResult> RegisterAsync()
        {
            if (_fileNames.Count > 0)
            {
                // The files are read from disk again here, so their content at registration time,
                // not at browse time, is sent.
                var meterList = _fileNames.Select(File.ReadAllBytes).ToList();

                // Every result of the registry's registration coroutine is passed on, so the steps
                // below run only after the registration completes.
                foreach (var result in MeterPointRegistry.RegisterMetersAsync(meterList, (int)ServerGatewayTypes.MainServer))
                    yield return result;
                
                ListMetersCollection.Clear();
                TelerikWindowManager.Alert(ApplicationStrings.Done,
                                                            ApplicationStrings.ImportComplete,
                                                            ApplicationStrings.OkButton);
                _fileNames.Clear();
            }
            else
            {
                // With no files chosen, the same completion text is shown, but under the
                // Information title.
                TelerikWindowManager.Alert(ApplicationStrings.Information,
                                                            ApplicationStrings.ImportComplete,
                                                            ApplicationStrings.OkButton);
            }
        }
        void ListMetersCollection_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            NotifyButtons();
            
        }
        private void NotifyButtons()
        {
            NotifyOfPropertyChange(() => CanRegister);
            NotifyOfPropertyChange(() => CanClearList);
        }
        #endregion
    }

}
