/*
 * What the next ConfirmPanel or MessagePanel shows, and what its buttons do.
 */
namespace TimeManagerEngine
{
	public static class GUIPanelsParams
	{
		public static string confirmTitle;
		public static string confirmBody;
		public static System.Action OnConfirmYes;
		public static System.Action OnConfirmNo;
		public static string messageTitle;
		public static string messageBody;
		public static System.Action OnMessageOk;
	}
}
