using System;

namespace ElreLin.Transport
	{
  /// <summary>
  /// Interface for VectoProvo transports.
  /// </summary>
  public interface IVectoProvoTransport : IDisposable
    {
    /// <summary>
    /// Gets if the underlying transport is connected.
    /// </summary>
    bool Connected { get; }

    /// <summary>
    /// Connect the the transport.
    /// </summary>
    /// <exception cref="VectoProvoTransportConnectException">Thrown if there is a transport failure or timeout performing the operation.</exception>
    void Connect();

    /// <summary>
    /// Disconnect from the transport
    /// </summary>
    void Disconnect();

    /// <summary>
    /// Receive a message from the transport.
    /// </summary>
    /// <returns>Bytes received from transport (null if no bytes available)</returns>
    /// <exception cref="VectoProvoTransportBrokenException">Thrown if the underlying transport is broken and cannot recover (requires user intervention to resume operation).</exception>
    /// <exception cref="VectoProvoTransportResetException">Thrown if the underlying transport was broken but has recovered (requires a resend of a command to VECTO/PROVO).</exception>
    byte[] Receive();

    /// <summary>
    /// Send a message to the transport.
    /// </summary>
    /// <param name="packet">Bytes to send to transport</param>
    /// <exception cref="VectoProvoTransportBrokenException">Thrown if the underlying transport is broken and cannot recover (requires user intervention to resume operation).</exception>
    /// <exception cref="VectoProvoTransportResetException">Thrown if the underlying transport was broken but has recovered (requires a resend of a command to VECTO/PROVO).</exception>.
    void Send(byte[] packet);

    /// <summary>
    /// Clear the buffers in the driver
    /// </summary>
    /// <returns>true if succesful; otherwise false</returns>
    bool Flush();

    }
  }
