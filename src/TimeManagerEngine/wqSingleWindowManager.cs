/*
 * The scene's one window manager, for windows that appear in several scenes.
 */
namespace TimeManagerEngine
{
	public class wqSingleWindowManager : wqLocalSingletonBehaviour<wqSingleWindowManager>
	{
		public wqWindowManager wndManager;

		public override void DoAwake ()
		{
			if (wndManager == null)
			{
				wndManager = GetComponent<wqWindowManager>();
			}
		}
	}
}
