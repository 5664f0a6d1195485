/*
 * The speakers of a dialogue: indexes DialogsManager.CharsControllers, names the icon sprites.
 */
namespace HistoryDialogs
{
	public enum Chars
	{
		Hero = 0,
		Elder
	}
}
