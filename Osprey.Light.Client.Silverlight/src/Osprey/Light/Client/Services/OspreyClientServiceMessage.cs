namespace Osprey.Light.Client.Services {
    using System.ComponentModel.Composition;
    using Osprey.Common.DataContracts;

    /// <summary>
    /// Defines a message of the events aggregator.
    /// </summary>
    public class OspreyClientServiceMessage {
        /// <summary>
        /// The message content.
        /// </summary>
        public readonly ServerGatewayEvent Event;

        /// <summary>
        /// Initializes a new instance of the <see cref="OspreyClientServiceMessage"/> class.
        /// </summary>
        /// <param name="event">The server gateway event.</param>
        public OspreyClientServiceMessage(ServerGatewayEvent @event) {
            // Stored as passed without a null check; the field is readonly, so it cannot be
            // reassigned after construction.
            this.Event = @event;
        }
    }

}
