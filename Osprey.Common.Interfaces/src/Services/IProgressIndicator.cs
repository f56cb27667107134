namespace Osprey.Common.Interfaces.Services
{
    /// <summary>
    /// Interface for the UI layer to respond to update progress.
    /// </summary>
    public interface IProgressIndicator
    {
        /// <summary>
        /// Called with a display string each time progress changes.
        /// </summary>
        void Update( string value );
    }
}
