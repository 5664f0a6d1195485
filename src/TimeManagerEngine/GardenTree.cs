/*
 * A garden tree: planted on its bed, then grown into a tree with water a fireman brings.
 */
namespace TimeManagerEngine
{
	public class GardenTree : BaseBuilding
	{
		public enum State
		{
			bed,
			seedbed,
			tree
		}

		public State state;

		/// <summary>additionalInfo_1 gives the state a level starts it in.</summary>
		public override void Init (ObjectType objType)
		{
			base.Init(objType);
			state = (State)additionalInfo_1;
			spriteObject.SetSprite(objectsAtlas, "garden_tree_" + state);
		}

		public void Grow ()
		{
			if (state != State.tree)
			{
				state++;
			}
			spriteObject.SetSprite(objectsAtlas, "garden_tree_" + state);
		}
	}
}
