/*
 * Runtime settings for one monitor's transfer function, built from a MonitorDefinition by Create.
 * The function is stored as an int in a private data member and exposed through two views, the
 * enum value and its name, so the two always agree.
 */
using System;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    [DataContract, Serializable]
    public class TransferFunctionConfig
    {
        [DataMember]
        private int _transferFunctionID;
        public MonitorTransferFunctions TransferFunction
        {
            get { return (MonitorTransferFunctions)_transferFunctionID; }
            set { _transferFunctionID = (int) value; }
        }

        public string TransferFunctionName
        {
            get { return TransferFunction.ToString(); }
            set
            {
                // Parsing ignores case, so "none" sets None; an unknown name or null makes
                // Enum.Parse throw, which leaves the stored function unchanged.
                object parsed = Enum.Parse(typeof (MonitorTransferFunctions), value, true);
                TransferFunction = (MonitorTransferFunctions) parsed;
            }
        }

        [DataMember]
        public double[] Arguments { get; set; }

        [DataMember]
        public int SettleTime { get; set; }

        [DataMember]
        public double InitialValue { get; set; }

        /// <summary>
        /// Copies the function id, a fresh copy of the argument array and the settle time from the
        /// prototype; InitialValue is not taken from it and stays 0.
        /// </summary>
        public static TransferFunctionConfig Create(MonitorDefinition prototype)
        {
            // should never create one if the transferFunction is None
            if (prototype.TransferFunction == MonitorTransferFunctions.None)
                return null;

            var funcId = (int)prototype.TransferFunction;
            double[] funcArgs = null;

            if (prototype.TransferFunctionArguments != null)
            {
                funcArgs = new double[prototype.TransferFunctionArguments.Length];
                Array.Copy(prototype.TransferFunctionArguments, funcArgs, funcArgs.Length);
            }

            var config = new TransferFunctionConfig { _transferFunctionID = funcId, Arguments = funcArgs, SettleTime = prototype.TransferFunctionSettleTime};

            return config;
        }
    }
}
