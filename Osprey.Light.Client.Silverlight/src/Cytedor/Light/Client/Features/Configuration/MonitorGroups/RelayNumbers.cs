/*
 * Pairs a relay number with its display text; when the text is null or empty, it becomes the
 * number plus one, so relay 0 shows as "1".
 */
namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
    public class RelayNumbers
    {
        public int Number { get; set; }

        public string Text { get; set; }

        public RelayNumbers(int number, string text=null)
        {
            Number = number;
            if (!string.IsNullOrEmpty(text))
            {
                Text = text;
            }
            else
            {
                Text = (Number + 1).ToString();
            }
        }
    }
}
