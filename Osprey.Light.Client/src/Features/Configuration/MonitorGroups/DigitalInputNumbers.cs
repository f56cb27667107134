/*
 * Holds a digital input number and its display text, which falls back to the number plus one when
 * no text is given.
 */
namespace Osprey.Light.Client.Features.Configuration.MonitorGroups {
  public class DigitalInputNumbers {
    public int Number { get; set; }
    public string Text { get; set; }
    public DigitalInputNumbers(int number, string text = null) {
      Number = number;
      if (!string.IsNullOrEmpty(text)) {
        Text = text;
      }
      else {
        // Null and empty text both land here, so number 0 shows as "1".
        Text = (Number + 1).ToString();
      }
    }
  }
}
