namespace Osprey.Common.Interfaces.DataAccess
{
    /// <summary>
    /// This is an example interface for a DAL class
    /// </summary>
    public interface IMeterConfigDal
    {
        /// <summary>
        /// Takes no input and returns nothing.
        /// </summary>
        void TestInput();
    }
}
