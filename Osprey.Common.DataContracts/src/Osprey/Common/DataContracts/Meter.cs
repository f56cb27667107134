/*
 * Describes one meter as a data contract, validated through DataAnnotations attributes, with some
 * properties calling NotifyOfPropertyChange from DataContractBase. MeterType, IsLegacyInstrument,
 * Id and TransportParameter notify only when IsNotifying is true, while Connected and AutoConnect
 * notify on every real change. Each of these setters skips both the store and the notification
 * when the new value equals the old one, so a repeated assignment raises nothing.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Osprey.Common.DataContracts.Framework;

namespace Osprey.Common.DataContracts
{
  [Serializable]
  [DataContract]
  public class Meter : DataContractBase
  {
    private int id;
    private bool connected;
    private string transportParameter;
    private MeterTypeEnum _meterType;
    private bool _isLegacyInstrument;
    private bool _autoConnect;

    [DataMember]
    [Required]
    public MeterTypeEnum MeterType
    {
      get { return _meterType; }
      set
      {
        if (_meterType != value)
        {
          _meterType = value;
          if (IsNotifying)
          {
            NotifyOfPropertyChange(() => MeterType);
          }
        }
      }
    }

    [DataMember]
    [Required]
    public bool IsLegacyInstrument
    {
      get { return _isLegacyInstrument; }
      set
      {
        if (_isLegacyInstrument != value)
        {
          _isLegacyInstrument = value;
          if (IsNotifying)
          {
            NotifyOfPropertyChange(() => IsLegacyInstrument);
          }
        }
      }
    }

    [DataMember]
    public int Id
    {
      get { return this.id; }
      set
      {
        if (this.id != value)
        {
          this.id = value;
          if (this.IsNotifying)
          {
            this.NotifyOfPropertyChange(() => this.Id);
          }
        }
      }
    }

    /// <summary>
    /// Under DataAnnotations validation, a null or empty serial number fails, and so does one
    /// longer than 50 characters.
    /// </summary>
    [DataMember]
    [StringLength(50, MinimumLength = 1)]
    [Required]
    public string SerialNumber { get; set; }

    /// <summary>
    /// Not Required, so null passes validation, but any value that is set must be 1 to 16
    /// characters long.
    /// </summary>
    [DataMember]
    [StringLength(16, MinimumLength = 1)]
    public string Password { get; set; }

    [DataMember]
    public int ServiceProviderId { get; set; }

    [DataMember]
    public HighwaterMarks HighwaterMarks { get; set; }

    [DataMember]
    public string TransportParameter
    {
      get { return this.transportParameter; }
      set
      {
        // Compares references rather than contents, so an equal string from another source is
        // still stored and notified. A value of exactly "[" is ignored, and the previous parameter
        // stays in place.
        if (!ReferenceEquals(this.transportParameter, value) && value != "[")
        {
          this.transportParameter = value;
          if (this.IsNotifying)
          {
            this.NotifyOfPropertyChange(() => this.TransportParameter);
          }
        }
      }
    }

    [DataMember]
    [Required]
    public int CurrentMeterPointId { get; set; }

    /// <summary>
    /// Not a data member, so data-contract serialization leaves it out, and a received Meter starts
    /// with false.
    /// </summary>
    public bool Connected
    {
      get { return this.connected; }
      set
      {
        if (this.connected != value)
        {
          this.connected = value;
          this.NotifyOfPropertyChange(() => this.Connected);
        }
      }
    }

    [DataMember]
    public bool AutoConnect
    {
      get { return _autoConnect; }
      set
      {
        if (_autoConnect != value)
        {
          _autoConnect = value;
          this.NotifyOfPropertyChange(() => this.AutoConnect);
        }
      }
    }

    [DataMember]
    public DateTime CalibrationDate { get; set; }
    [DataMember]
    public string Calibrator { get; set; }
    [DataMember]
    public string Firmware { get; set; }

    /// <summary>
    /// Links to the instrument's operator panel (HMI) that the client builds and shows; not data members, so never sent.
    /// </summary>
    public string HMINavigateUrl { get; set; }

    public string HMIHttpNavigateUrl { get; set; }
  }
}
