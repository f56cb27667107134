using System;
using System.Text;

namespace ProvoGraphLib.RecordTypes
{
    /// <summary>
    /// One block of memory locations read in a download, with the marks before and after it.
    /// </summary>
    public class ProvoGraphMemorySection
    {
        #region --- fields ---------

        private long _oldDownloadHwm;
        private long _newDownloadHwm;
        private ushort[] _locations;
        private TimeSpan _downloadDuration;

        #endregion

        #region --- functions ------

        public long NewDownloadHwm
        {
            get
            {
                return this._newDownloadHwm;
            }
            set
            {
                this._newDownloadHwm = value;
            }
        }

        public long OldDownloadHwm
        {
            get
            {
                return this._oldDownloadHwm;
            }
            internal set
            {
                this._oldDownloadHwm = value;
            }
        }

        public ushort[] Locations
        {
            get
            {
                return this._locations;
            }
            internal set
            {
                this._locations = value;
            }
        }

        public TimeSpan DownloadDuration
        {
            get
            {
                return this._downloadDuration;
            }
            set
            {
                this._downloadDuration = value;
            }
        }

        /// <summary>
        /// Remove a number of locations (ie: locations'entries in the 'Locations' array) from the section.
        ///
        /// If 'noLocationsToDiscard' is greater than the number of locations available, 
        /// then all locations will be discarded (that is to say, the 'Locations' array will 
        /// just be an empty array).
        /// 
        /// 'noLocationsToDiscard' must be greater than or equal to zero
        /// </summary>
        public void DiscardLocations(int noLocationsToDiscard)
        {
            // _locations must be set before this is called, or the length checks throw.
            if (noLocationsToDiscard < 0)
            {
                throw new ArgumentOutOfRangeException("noLocationsToDiscard", noLocationsToDiscard, string.Format("Must be greater or equal to 0.", _locations.Length));
            }
            else if (noLocationsToDiscard == 0 || _locations.Length == 0)
            {
                // no point in doing anything if there are no locations to discard
                return;
            }
            else if (noLocationsToDiscard > _locations.Length)
            {
                // Discarding more than are present leaves an empty array rather than throwing.
                _locations = new ushort[0]; ;
            }
            else
            {
                // For example, 10 locations with 3 discarded leaves 7, starting with the old index
                // 3.
                int newLength = _locations.Length - noLocationsToDiscard;
                ushort[] newLocations = new ushort[newLength];

                // copy the old locations to the new array's start index     
                // the old location at index 'noLocationsToDiscard' becomes index 0 in the new array
                Array.Copy(_locations, noLocationsToDiscard, newLocations, 0, newLength);

                // overwrite the old array
                _locations = newLocations;
            }
        }

        public override string ToString()
        {
            StringBuilder strb = new StringBuilder();

            strb.AppendLine(string.Format("NewDownloadHwm                 : {0}", NewDownloadHwm));
            strb.AppendLine(string.Format("OldDownloadHwm                 : {0}", OldDownloadHwm));
            strb.AppendLine(string.Format("DownloadDuration               : {0}", DownloadDuration));

            for (int i = 0; i < Locations.Length; i++)
            {
                // The index and value are padded so the columns line up in the dump.
                strb.AppendLine(string.Format("Locations[{0,3}]                 : {1,5}", i, Locations[i]));
            }

            return strb.ToString();
        }
        #endregion
    }
}
