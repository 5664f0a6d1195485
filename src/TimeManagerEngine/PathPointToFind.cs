namespace TimeManagerEngine
{
	public class PathPointToFind
	{
		/// <summary>The length of a path that cannot be walked.</summary>
		public const float PNT_NO_WAY = -1f;
	}
}
