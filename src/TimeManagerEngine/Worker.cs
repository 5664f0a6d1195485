/*
 * A builder from a house. Taking a paper with notes, it shows the paper's panel and waits for the
 * player to read it (OnArcherStand) before the work is done.
 */
namespace TimeManagerEngine
{
	public class Worker : Unit
	{
		protected override System.Collections.IEnumerator AnimateWork (float duration, System.Action callback)
		{
			var paper = target as PaperWithNotes;
			if (paper != null)
			{
				PlayAnimation(ActionType.Act_None, "idle");
				paper.ShowPanel(this);
				return null;
			}
			return base.AnimateWork(duration, callback);
		}

		public void OnArcherStand ()
		{
			var paper = target as PaperWithNotes;
			if (paper != null && paper.Panel != null)
			{
				paper.Panel.SetActive(false);
			}
			OnWorkComplete();
		}
	}
}
