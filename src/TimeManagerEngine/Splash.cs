/*
 * Plain data for splash screens: each has a picture, a time and a clickable value, kept together
 * in a list.
 */
using System.Collections.Generic;

namespace TimeManagerEngine
{
	public class Splash
	{
		public string pic { get; set; }
		public int time { get; set; }
		public int clickable { get; set; }
	}

	public class SplashesList
	{
		public List<Splash> splashes { get; set; }
	}
}
