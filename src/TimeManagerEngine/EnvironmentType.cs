/*
 * Environment decorations; a drawn one is named "Env_" and its sprite's name.
 */
namespace TimeManagerEngine
{
	public enum EnvironmentType
	{
		kNone = 0,
		Env_obst_dragon = 83
	}
}
