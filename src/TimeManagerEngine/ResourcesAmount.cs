/*
 * An amount of each resource, indexed in ResourceType's order.
 */
using System;

namespace TimeManagerEngine
{
	[Serializable]
	public class ResourcesAmount
	{
		public int food;
		public int wood;
		public int stone;
		public int gem;
		public int worker;
		public int fireman;
		public int wizard;
		public int humorist;

		public ResourcesAmount () { }

		public ResourcesAmount (ResourcesAmount other)
		{
			AddResources(other);
		}

		/// <summary>
		/// Casts the number to ResourceType and uses the typed indexer, so any number without a
		/// matching case, such as -1, throws IndexOutOfRangeException.
		/// </summary>
		public int this[int i]
		{
			get { return this[(ResourceType)i]; }
			set { this[(ResourceType)i] = value; }
		}

		/// <summary>
		/// Maps each resource code to its field; reading or writing a code that has no case throws
		/// IndexOutOfRangeException.
		/// </summary>
		public int this[ResourceType type]
		{
			get
			{
				switch (type)
				{
				case ResourceType.Res_Food: return food;
				case ResourceType.Res_Wood: return wood;
				case ResourceType.Res_Stone: return stone;
				case ResourceType.Res_Gem: return gem;
				case ResourceType.Res_Worker: return worker;
				case ResourceType.Res_Fireman: return fireman;
				case ResourceType.Res_Wizard: return wizard;
				case ResourceType.Res_Humorist: return humorist;
				default: throw new IndexOutOfRangeException(type.ToString());
				}
			}
			set
			{
				switch (type)
				{
				case ResourceType.Res_Food: food = value; break;
				case ResourceType.Res_Wood: wood = value; break;
				case ResourceType.Res_Stone: stone = value; break;
				case ResourceType.Res_Gem: gem = value; break;
				case ResourceType.Res_Worker: worker = value; break;
				case ResourceType.Res_Fireman: fireman = value; break;
				case ResourceType.Res_Wizard: wizard = value; break;
				case ResourceType.Res_Humorist: humorist = value; break;
				default: throw new IndexOutOfRangeException(type.ToString());
				}
			}
		}

		public void AddResources (ResourcesAmount other)
		{
			// Walks every code below Res_MaxIndex through the int indexer, so each of those codes
			// needs a case in the typed indexer or this throws.
			for (int i = 0; i < (int)ResourceType.Res_MaxIndex; i++)
			{
				this[i] += other[i];
			}
		}

		public void Clear ()
		{
			for (int i = 0; i < (int)ResourceType.Res_MaxIndex; i++)
			{
				this[i] = 0;
			}
		}

		/// <summary>Whether this amount has at least the other in every resource.</summary>
		public bool Covers (ResourcesAmount other)
		{
			for (int i = 0; i < (int)ResourceType.Res_MaxIndex; i++)
			{
				// Example: food 5 and wood 2 against food 3 and wood 3 gives false at wood, even
				// though food is covered.
				if (this[i] < other[i])
				{
					return false;
				}
			}
			return true;
		}
	}
}
