/*
 * Holder of public fields for exception data, chained to another instance through Inner, with type
 * and stack trace kept as strings.
 */
using System;

namespace Osprey.Common.DataContracts.OspreyExceptionMan
{
    public class Ex
    {
        public Int32 NS;
        public Int32 Code;
        public String[] Par;
        public Ex Inner;
        public String Mes;
        public String Type;
        public String StackTrace;
    }
}
