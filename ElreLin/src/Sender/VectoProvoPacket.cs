using System;
using System.IO;
using System.Text;
using ElreLin.Util;

namespace ElreLin.Sender
  {
  /// <summary>
  /// Represents a packet sent to or received from a VECTO/PROVO test instrument.
  /// </summary>
  public class VectoProvoPacket
    {
    /// <summary>
    /// Six framing bytes: length, instrument type with reply bit, a two-byte instrument number,
    /// message type id and checksum. The payload sits between the id and the checksum.
    /// </summary>
    private const byte MinimumPacketLength = 6;
    /// <summary>
    /// Since 6 + 249 = 255, the length still fits in the single length byte at packet[0].
    /// </summary>
    private const byte MaximumPayloadLength = 249;

    private DateTime _requestDateTime;
    private DateTime _receiveDateTime;
    private byte[] _originalBytes;
    private VectoProvoInstrumentType _instrumentType;
    private ushort _instrumentNumber;
    private byte _msgTypeId;
    private byte[] _payload;
    private BinaryReader _reader = null;

    /// <summary>
    /// Initializes a new instance of the VectoProvoPacket class and validates it based on expected instrument type, instrument number, message type id and payload criteria.
    /// </summary>
    /// <param name="packet">Packet bytes.</param>
    /// <param name="instrumentType">Expected instrument type.</param>
    /// <param name="instrumentNumber">Expected instrument number.</param>
    /// <param name="msgTypeId">Expected message type id.</param>
    /// <param name="payloadPrefix">Optionally, expected value of the first byte of the payload.</param>
    public VectoProvoPacket(byte[] packet, VectoProvoInstrumentType instrumentType, ushort instrumentNumber, byte msgTypeId, byte? payloadPrefix = null)
      : this(packet)
      {
      // Validate the received packet matches the expected instrument type, instrument identifier, etc.
      if (_instrumentType != instrumentType)
        throw new VectoProvoInvalidPacketException(string.Format("Instrument type {0} (code={1}) was expected, but {2} (code={3}) was received.", instrumentType, (int)instrumentType, _instrumentType, (int)_instrumentType));
      // An expected number of 0 accepts a reply from any instrument number.
      if (instrumentNumber > 0)
        {
        if (_instrumentNumber != instrumentNumber)
          throw new VectoProvoInvalidPacketException(string.Format("Instrument number {0} was expected, but {1} was received.", instrumentNumber, _instrumentNumber));
        }
      if (_msgTypeId != msgTypeId)
        throw new VectoProvoInvalidPacketException(string.Format("Message type id {0} was expected, but {1} was received.", msgTypeId, _msgTypeId));
      if (payloadPrefix != null)
        {
        // A missing or empty payload fails any prefix check.
        if ((_payload == null || _payload.Length < 1) || _payload[0] != payloadPrefix)
          {
          var payloadStr = "NULL";
          if (_payload != null && _payload.Length >= 1)
            payloadStr = _payload[0].ToString();
          throw new VectoProvoInvalidPacketException(string.Format("The first byte in the payload was expected to be {0} but {1} was received.", payloadPrefix, payloadStr));
          }
        }
      }

    /// <summary>
    /// Initializes a new instance of the VectoProvoPacket class.
    /// </summary>
    /// <param name="packet">Packet bytes.</param>
    public VectoProvoPacket(byte[] packet)
      {
      // OriginalBytes is set before validation and holds the caller's array itself, not a copy.
      OriginalBytes = packet;
      var packetLength = packet == null ? 0 : packet.Length;
      // Validate packet length
      if (packetLength < MinimumPacketLength)
        throw new VectoProvoInvalidPacketException(string.Format("Packet length ({0}) is less than the required minimum length ({1}).", packetLength, MinimumPacketLength));
      // This check comes after the minimum-length check, so packet[0] is only read when the packet
      // is not null and has at least 6 bytes.
      if (packetLength != packet[0])
        throw new VectoProvoInvalidPacketException(string.Format("Actual packet length ({0}) is not equal to the length ({1}) specified in the packet header.", packetLength, packet[0]));
      // Validate reply bit is set
      if ((packet[1] & 0x80) == 0)
        throw new VectoProvoInvalidPacketException("Reply bit not set.");
      // Determine the instrument type
      var instrumentTypeCode = packet[1] & 0x7f;
      switch (instrumentTypeCode)
        {
        case (int)VectoProvoInstrumentType.VectoGraph: InstrumentType = VectoProvoInstrumentType.VectoGraph; break;
        case (int)VectoProvoInstrumentType.ProvoGraph: InstrumentType = VectoProvoInstrumentType.ProvoGraph; break;
        default: throw new VectoProvoInvalidPacketException(string.Format("Instrument type ({0}) not recognised. Valid values: 102 (VectoGraph), 104 (ProvoGraph).", packet[1]));
        }
      // Get the instrument number
      InstrumentNumber = ByteArrayExtensions.ReadUInt16(packet, 2);
      // Get the message type id
      MsgTypeId = packet[4];
      // Get the payload
      var payloadLen = packetLength - MinimumPacketLength;
      Payload = new byte[payloadLen];
      Array.Copy(packet, 5, Payload, 0, Payload.Length);
      // Validate the checksum
      var packetChecksum = packet[packet.Length - 1];
      // The checksum is checked last, so length, type and header errors are reported before
      // checksum errors.
      var computedChecksum = CalculateChecksum(packet);
      if (packetChecksum != computedChecksum)
        throw new VectoProvoInvalidPacketException(string.Format("Computed checksum ({0}) does not match the checksum ({1}) in the packet trailer.", computedChecksum, packetChecksum));
      }

    /// <summary>
    /// Gets or sets the datetime (UTC) that the packet was sent.
    /// </summary>
    public DateTime RequestDateTime
      {
      get { return _requestDateTime; }
      set
        {
        if (value.Kind != DateTimeKind.Utc)
          throw new ArgumentOutOfRangeException("RequestDateTime", value, "DateTimeKind must be Utc");
        _requestDateTime = value;
        // These setters keep RequestDateTime no later than ReceiveDateTime. Setting one value past
        // the other moves the other to match it.
        if (_requestDateTime > _receiveDateTime)
          _receiveDateTime = _requestDateTime;
        }
      }

    /// <summary>
    /// Gets or sets the datetime (UTC) that the packet was received.
    /// </summary>
    public DateTime ReceiveDateTime
      {
      get { return _receiveDateTime; }
      set
        {
        if (value.Kind != DateTimeKind.Utc)
          throw new ArgumentOutOfRangeException("ResponseDateTime", value, "DateTimeKind must be Utc");
        _receiveDateTime = value;
        if (_receiveDateTime < _requestDateTime)
          _requestDateTime = _receiveDateTime;
        }
      }

    /// <summary>
    /// Gets the datetime (UTC) that the packet response is most-likely to have occurred, as estimated via the RequestDateTime and ReceiveDateTime properties.
    /// </summary>
    public DateTime ResponseDateTime
      {
      // Midpoint of request and receive. Example: request at tick 1000 and receive at tick 3000
      // give tick 2000. The result has DateTimeKind Unspecified, even though both inputs are UTC.
      get { return new DateTime(_requestDateTime.Ticks + ((_receiveDateTime.Ticks - _requestDateTime.Ticks) / 2)); }
      }

    /// <summary>
    /// Gets a value indicating whether an update has failed.
    /// </summary>
    public bool UpdateFailed
      {
      get
        {
        if (_payload == null || _payload.Length < 1)
          {
          return true; // If there is no payload, it can only be a failure response
          }
        // The first payload byte is read as a success flag, and a false value means the update
        // failed.
        return !_payload.ReadBoolean(0);
        }
      }

    /// <summary>
    /// Gets the raw bytes in the packet as received.
    /// </summary>
    public byte[] OriginalBytes
      {
      get { return _originalBytes; }
      private set { _originalBytes = value; }
      }

    /// <summary>
    /// Gets the instrument type of packet
    /// </summary>
    public VectoProvoInstrumentType InstrumentType
      {
      get { return _instrumentType; }
      private set { _instrumentType = value; }
      }

    /// <summary>
    /// Gets the instrument number of the packet
    /// </summary>
    public ushort InstrumentNumber
      {
      get { return _instrumentNumber; }
      private set { _instrumentNumber = value; }
      }

    /// <summary>
    /// Gets the message type identifier of the packet.
    /// </summary>
    public byte MsgTypeId
      {
      get { return _msgTypeId; }
      private set { _msgTypeId = value; }
      }

    /// <summary>
    /// Gets the payload of the packet.
    /// </summary>
    public byte[] Payload
      {
      get { return _payload; }
      private set { _payload = value; }
      }

    /// <summary>
    /// Gets a binary reader that allows the payload to be read sequentially.
    /// </summary>
    public BinaryReader Reader
      {
      get
        {
        // The reader is created once and shared, so reads from different callers advance the same
        // position.
        if (_reader == null)
          _reader = new BinaryReader(new MemoryStream(_payload));
        return _reader;
        }
      }

    /// <summary>
    /// Encodes a packet to be sent to the instrument.
    /// </summary>
    /// <param name="instrumentType">Instrument type.</param>
    /// <param name="instrumentNumber">Instrument number.</param>
    /// <param name="msgTypeId">Message type id.</param>
    /// <param name="payload">Payload.</param>
    /// <param name="setReplyBit">If true, sets the reply bit in the encoded packet.</param>
    /// <returns>Encoded packet.</returns>
    /// <exception cref="System.ArgumentException">Thrown if the payload length exceeds the maximum payload length.</exception>
    public static byte[] Encode(VectoProvoInstrumentType instrumentType, ushort instrumentNumber, byte msgTypeId, byte[] payload = null, bool setReplyBit = false)
      {
      // Validate the packet length
      var payloadLen = payload == null ? 0 : payload.Length;
      if (payloadLen > MaximumPayloadLength)
        throw new ArgumentException(string.Format("Payload of length {0} bytes exceeds the maximum allowed length of {1} bytes.", payloadLen, MaximumPayloadLength));
      // Set packet length (LEN)
      var packetLen = MinimumPacketLength + payloadLen;
      var packet = new byte[packetLen];
      // The setter limits payloadLen to 249, so packetLen is at most 255 and Convert.ToByte does
      // not overflow.
      packet[0] = Convert.ToByte(packetLen);
      // Set instrument type (DST)
      packet[1] = Convert.ToByte(instrumentType);
      // Requests normally leave the reply bit clear. The receive constructor rejects any packet
      // without it.
      if (setReplyBit)
        packet[1] = (byte)(packet[1] | 0x80);
      // Set instrument number (NUM)
      packet.WriteUInt16(2, instrumentNumber);
      // Set message type id (ID)
      packet[4] = msgTypeId;
      // Set payload
      if (payloadLen > 0)
        Array.Copy(payload, 0, packet, 5, payload.Length);
      // Calculate checksum & set (CHK)
      var checksum = CalculateChecksum(packet);
      packet[packet.Length - 1] = checksum;
      // Done!
      return packet;
      }

    /// <summary>
    /// Verifies the payload is at least the specified length.
    /// </summary>
    /// <param name="minLength">Min length.</param>
    /// <exception cref="VectoProvoInvalidPayloadException">Thrown if the payload is less than the specified length.</exception>
    public void ValidatePayloadMinLength(int minLength)
      {
      if (_payload.Length < minLength)
        throw new VectoProvoInvalidPayloadException(_payload.Length, minLength);
      }

    /// <summary>
    /// Calculate a checksum for a packet
    /// </summary>
    /// <param name="packet"></param>
    private static byte CalculateChecksum(byte[] packet)
      {
      // Compute the sum of all bytes in the packet except for the checksum
      int checksum = 0;
      // The sum covers every byte except the last one, which is the checksum slot. Encode calls
      // this while that slot is still 0.
      for (int i = 0; i < packet.Length - 1; i++)
        {
        checksum += packet[i];
        }
      // Clamp to a byte
      checksum &= 0xff;
      return (byte)checksum;
      }

    /// <summary>
    /// Display packet as a string
    /// </summary>
    /// <returns></returns>
    public override string ToString()
      {
      StringBuilder sbPayload = new StringBuilder();
      sbPayload.AppendFormat("Instrument Type: {0} ({1}), Number: {2}, Msg Type Id: {3}, Payload: ", InstrumentType, ((int)InstrumentType), InstrumentNumber, MsgTypeId);
      if (_payload != null)
        {
        foreach (var b in Payload)
          {
          sbPayload.AppendFormat("{0:x2}", b);
          }
        }
      else
        sbPayload.Append("<Empty>");
      return sbPayload.ToString();
      }

    }
  }
