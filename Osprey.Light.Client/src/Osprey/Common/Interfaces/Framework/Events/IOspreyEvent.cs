using System;

namespace Osprey.Common.Interfaces.Framework.Events
{
    /// <summary>
    /// Base level interface that defines a Osprey Event
    /// </summary>
    public interface IOspreyEvent<TEventArgs> where TEventArgs : EventArgs
    {
        /// <summary>
        /// The sender of the event
        /// </summary>
        object Source { get; set; }

        /// <summary>
        /// Unique Id that helps when debugging
        /// </summary>
        Guid EventId { get; }

        /// <summary>
        /// Event Description
        /// </summary>
        string Description { get; set; }

        /// <summary>
        /// Extended Event Data
        /// </summary>
        TEventArgs EventArgs { get; set; }

        /// <summary>
        /// Initializes the <see cref="EventId"/>
        /// </summary>
        void InitializeEventId();
    }
}
