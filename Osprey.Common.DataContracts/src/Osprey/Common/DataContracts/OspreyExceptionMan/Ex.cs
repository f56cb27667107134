/*
 * Plain public fields; Inner links a nested Ex, so instances can form a chain.
 */
namespace Osprey.Common.DataContracts.OspreyExceptionMan
{
    public class Ex
    {
        public int NS;
        public int Code;
        public string[] Par;
        public Ex Inner;
        public string Mes;
        public string Type;
        public string StackTrace;
    }
}
