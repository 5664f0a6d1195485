namespace HistoryDialogs
{
	/// <summary>The speakers of a dialogue: indexes DialogsManager.CharsControllers, names the icon sprites.</summary>
	public enum Chars
	{
		Hero = 0,
		Elder
	}
}
