/// <summary>
/// Static tables of eleven values each: two rise by ten from 0 to 100, and one rises by one from 0
/// to 10.
/// </summary>
public class MetaBuildingsData
{
	static public int[] EngineersBuilding = new int[]{
		0, 10, 20, 30, 40, 50, 60, 70, 80, 90, 100};
	static public int[] ResearchersBuilding = new int[]{
		0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10};
	static public int[] RoadMastersBuilding = new int[]{
		0, 10, 20, 30, 40, 50, 60, 70, 80, 90, 100};
}
