namespace Osprey.Common
{
	/// <summary>
	/// Constants shared by the common library.
	/// </summary>
	public static class OspreyCommonConstants
	{
		public const int Kibibyte = 1024;
	}
}
