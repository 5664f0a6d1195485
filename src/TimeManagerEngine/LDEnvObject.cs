/*
 * An environment decoration of a level; size may be left out.
 */
namespace TimeManagerEngine
{
	public class LDEnvObject
	{
		public class Size
		{
			public float x = 1;
			public float y = 1;
			public float z = 1;
		}

		public int id;
		public int type;
		public float pos_x;
		public float pos_y;
		public Size size;
	}
}
