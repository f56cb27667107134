using System;
using System.Text;

namespace GaldeRio.RecordTypes
{
	/// <summary>
	/// This class stores raw memory locations that are downloaded from a VectoGraph.
	/// </summary>
	public class VectoGraphMemorySection
	{
		#region Class Fields

		/// <summary>
		/// Both marks are absolute location counts, matching the recorder's MemoryHwm.
		/// </summary>
		private Int64    _oldDownloadHwm;
		private Int64    _newDownloadHwm;
		/// <summary>
		/// Each element is one 16-bit memory location as read from the recorder.
		/// </summary>
		private UInt16[] _locations;
		private TimeSpan _downloadDuration;

		#endregion

		#region Public Properties

		public Int64 NewDownloadHwm
		{
			get
			{
				return _newDownloadHwm;
			}
			set
			{
				_newDownloadHwm = value;
			}
		}

		public Int64 OldDownloadHwm
		{
			get
			{
				return _oldDownloadHwm;
			}
			internal set
			{
				_oldDownloadHwm = value;
			}
		}

		public UInt16[] Locations
		{
			get
			{
				return _locations;
			}
			internal set
			{
				_locations = value;
			}
		}

		public TimeSpan DownloadDuration
		{
			get
			{
				return _downloadDuration;
			}
			set
			{
				_downloadDuration = value;
			}
		}

		#endregion

		#region DiscardLocations()

		/// <summary>
		/// This method is used for removing a number of locations from the beginning of the locations array.
		/// </summary>
		/// <param name="noLocationsToDiscard">The number of locations to discard.</param>
		public void DiscardLocations(Int32 noLocationsToDiscard)
		{
			// A negative count is rejected before the length checks so it cannot reach Array.Copy.
			if (noLocationsToDiscard < 0)
			{
				throw new ArgumentOutOfRangeException("noLocationsToDiscard", noLocationsToDiscard, String.Format("Must be greater or equal to 0."));
			}
			else if ((noLocationsToDiscard == 0) || (_locations.Length == 0))
			{
				return;
			}
			else if (noLocationsToDiscard > _locations.Length)
			{
				_locations = new UInt16[0];

				return;
			}

			// Example: 10 locations with 4 discarded keeps 6, copied from index 4.
			Int32    noLocationsToKeep      = _locations.Length - noLocationsToDiscard;
			UInt16[] locationsToKeepSection = new UInt16[noLocationsToKeep];

			// Make a copy of the locations we are interested in.
			Array.Copy(_locations, noLocationsToDiscard, locationsToKeepSection, 0, noLocationsToKeep);

			// Now replace the old array with the new one.
			_locations = locationsToKeepSection;

			return;
		}

		#endregion

		#region ToString()

		public override string ToString()
		{
			StringBuilder stringBuilder = new StringBuilder();

			stringBuilder.AppendLine(String.Format("NewDownloadHwm                 : {0}", NewDownloadHwm));
			stringBuilder.AppendLine(String.Format("OldDownloadHwm                 : {0}", OldDownloadHwm));
			stringBuilder.AppendLine(String.Format("DownloadDuration               : {0}", DownloadDuration));

			for (Int32 i = 0; i < Locations.Length; i++)
			{
				stringBuilder.AppendLine(String.Format("Locations[{0,3}]                 : {1,5}", i, Locations[i]));
			}

			return stringBuilder.ToString();
		}

		#endregion
	}
}
