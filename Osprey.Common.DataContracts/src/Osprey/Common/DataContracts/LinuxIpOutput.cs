/*
 * Mirrors one network interface object from the JSON array printed by the Linux ip tool, and Parse
 * turns that text into objects. The nested types follow the JSON nesting: linkinfo holds tunnel
 * details in info_data, and addr_info lists each address assigned to the interface. The lowercase
 * snake_case member names match the JSON keys as they stand.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
namespace Osprey.Common.DataContracts
{
  public class LinuxIpOutput
  {
    /// <summary>
    /// Interface names to match against ifname. eth2 maps to the name sfp, and eth1 takes its name
    /// from a shared constant.
    /// </summary>
    public static string eth0 = "eth0";
    public static string eth1 = Constants.Meter.Eth1Device;
    public static string eth2 = "sfp";

    public static string ppp0 = "ppp0";
    public static string tun0 = "tun0";
    public static string wlan0 = "wlan0";
    public static string wwan0 = "wwan0";

    /// <summary>
    /// Newtonsoft reads the family string by enum name, so any family other than inet or inet6
    /// makes deserialization fail.
    /// </summary>
    public enum AddressFamily
    {
      inet,
      inet6
    }

    public class InfoData
    {
      public string proto { get; set; }
      public string remote { get; set; }
      public string local { get; set; }
      public int ttl { get; set; }
      public bool pmtudisc { get; set; }
    }

    public class Linkinfo
    {
      public string info_kind { get; set; }
      public InfoData info_data { get; set; }
    }

    public class AddrInfo
    {
      public AddressFamily family { get; set; }
      public string local { get; set; }
      public int prefixlen { get; set; }
      public string scope { get; set; }
      public string label { get; set; }
      public long valid_life_time { get; set; }
      public long preferred_life_time { get; set; }
    }

    public int ifindex { get; set; }
    public string ifname { get; set; }
    public List<string> flags { get; set; }
    public int mtu { get; set; }
    public string qdisc { get; set; }
    public string operstate { get; set; }
    public string group { get; set; }
    public int txqlen { get; set; }
    public string link_type { get; set; }
    public string address { get; set; }
    public string broadcast { get; set; }
    public int promiscuity { get; set; }
    public Linkinfo linkinfo { get; set; }
    public int num_tx_queues { get; set; }
    public int num_rx_queues { get; set; }
    public int gso_max_size { get; set; }
    public int gso_max_segs { get; set; }
    public List<AddrInfo> addr_info { get; set; }

    public static List<LinuxIpOutput> Parse(string json)
    {
      return JsonConvert.DeserializeObject<List<LinuxIpOutput>>(json);
    }
  }
}
