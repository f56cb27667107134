using System.Collections.Generic;
using System.Text;

namespace GaldeRio.Raw
{
	/// <summary>
	/// Words gathered for one record of one virtual recorder, possibly spread over several
	/// downloads.
	/// </summary>
	public class VectoGraphRawRecord
	{
		private VectoGraphVirtualRecorder _virtualRecorder;
		public bool IsComplete;
		private bool _decodeAttempted;
		private bool _decodedSucceeded;

		public List<int> Data = new List<int>();

		public VectoGraphRawRecord(VectoGraphVirtualRecorder virtualRecorder, List<int> data = null)
		{
			_virtualRecorder = virtualRecorder;

			if (data != null) {
				// The caller's list is used as is, not copied.
				Data = data;
			}
		}

		public VectoGraphVirtualRecorder VirtualRecorder {
			get { return _virtualRecorder; }
		}

		/// <summary>
		/// A record that is still incomplete is never counted as corrupt, even after a failed
		/// decode.
		/// </summary>
		public bool IsCorrupt {
			get { return IsComplete && _decodeAttempted && !_decodedSucceeded; }
		}

		public bool DecodeAttempted {
			get { return _decodeAttempted; }
		}

		public bool DecodeSucceeded {
			get { return _decodedSucceeded; }
		}

		public void SetDecoded(bool succeeded)
		{
			if (succeeded) { // we don't mark records that fail to decode as complete.  This is so they don't get removed from partial records cache and automatically retried on the next download (they may succeed this time)
				IsComplete = true;
			}
			_decodeAttempted = true;
			_decodedSucceeded = succeeded;
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();

			sb.AppendLine($"VirtualRecorder={VirtualRecorder}, ");
			sb.AppendLine($"IsComplete={IsComplete}, ");
			sb.AppendLine($"Data.Count={Data.Count}");

			return sb.ToString();
		}
	}
}
