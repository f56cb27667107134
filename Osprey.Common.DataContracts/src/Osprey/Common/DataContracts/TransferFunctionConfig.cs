/*
 * Serializable transfer-function settings; Create copies them from a MonitorDefinition.
 */
using System;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
	[Serializable]
	[DataContract]
	public class TransferFunctionConfig
	{
		/// <summary>
		/// This field is the only storage, and TransferFunction and TransferFunctionName both read
		/// and write it, so whichever of the three is set last wins.
		/// </summary>
		[DataMember]
		private int _transferFunctionID;

		[DataMember]
		public MonitorTransferFunctions TransferFunction
		{
			get { return (MonitorTransferFunctions) _transferFunctionID; }
			set { _transferFunctionID = (int)value; }
		}

		[DataMember]
		public string TransferFunctionName
		{
			get { return TransferFunction.ToString(); }
			set
			{
				// The name match ignores case; an unknown name makes Enum.Parse throw.
				var tf = Enum.Parse(typeof (MonitorTransferFunctions), value, true);
				TransferFunction = (MonitorTransferFunctions)tf;
			}
		}

		[DataMember]
		public double[] Arguments { get; set; }

		[DataMember]
		public int SettleTime { get; set; }

		[DataMember]
		public double InitialValue { get; set; }

		public static TransferFunctionConfig Create(MonitorDefinition prototype)
		{
			// None means the monitor has no transfer function, so no config is made.
			if (prototype.TransferFunction == MonitorTransferFunctions.None)
				return null;

			var transferFunctionId = (int) prototype.TransferFunction;

			double[] arguments = null;
			if (prototype.TransferFunctionArguments != null)
			{
				// The copy keeps later edits to the prototype's array out of this config.
				arguments = new double[prototype.TransferFunctionArguments.Length];
				Array.Copy(prototype.TransferFunctionArguments, arguments, arguments.Length);
			}

			// InitialValue is not set here and stays 0.
			return new TransferFunctionConfig
			{
				_transferFunctionID = transferFunctionId,
				Arguments = arguments,
				SettleTime = prototype.TransferFunctionSettleTime
			};
		}
	}
} 
