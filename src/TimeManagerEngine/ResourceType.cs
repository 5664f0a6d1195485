/*
 * Resource kinds numbered from zero; Res_MaxIndex comes last and equals the count of the others.
 */
namespace TimeManagerEngine
{
	public enum ResourceType
	{
		Res_Food = 0, 
 		Res_Wood, 
 		Res_Stone, 
 		Res_Gem, 
		Res_Worker, 
		Res_Fireman, 
		Res_Wizard , 
		Res_Humorist,
 		Res_MaxIndex
	}
}
