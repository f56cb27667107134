namespace ElreLin.Util
{
	/// <summary>
	/// ElreLin's own TimeZone name. Codecs alias it (using TimeZone = ElreLin.Util.TimeZone) so that
	/// System.TimeZone is not picked up by accident; instrument times are converted by the configuration
	/// records (FromInstrument/ToInstrument), so it holds no members.
	/// </summary>
	public static class TimeZone
	{
	}
}
