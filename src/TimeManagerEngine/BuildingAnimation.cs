/*
 * Plays a building animation as a chain of cycle parts. Play toggles the object lists, subscribes
 * to every part and starts the first one. Each part's finish starts the next part, and the chain
 * wraps to the first part after the last. After each full pass the next object in
 * objectsToEnableAfterRepeat is enabled. When repeatCount passes are done (never when it is -1), a
 * delayed stop restores the objects, unsubscribes and raises event_finished.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine {
	public class BuildingAnimation : MonoBehaviour {

		public event System.Action<BuildingAnimation> event_finished;

		public List< Object > objectsToEnable;
		public List< Object > objectsToDisable;
		
		public List<BuildingAnimationCyclePart> cycleParts;

		public int repeatCount;
		public float delayBeforeStop;

		/// <summary>
		/// Counts completed passes over all parts and also indexes the next object in
		/// objectsToEnableAfterRepeat.
		/// </summary>
		private int playedCount=0;
		public List< Object > objectsToEnableAfterRepeat;

		[ContextMenu("Play")]
		public void Play()
		{
			ToggleObjects( objectsToEnable , true );
			ToggleObjects( objectsToDisable , false );

			playedCount=0;

			cycleParts.ForEach( a => {
				a.event_finished += CyclePartFinished;
				a.event_animEvent += EnableProduction;
			} );

			if( cycleParts.Count != 0 )
			{
				cycleParts[0].Play();
			}
		}

		public void Stop()
		{
			// Defers StopImmediately by delayBeforeStop through Schedule.
			Schedule.Action( StopImmediately , delayBeforeStop , true );
		}

		public void StopImmediately()
		{
			ToggleObjects( objectsToEnable , false );
			ToggleObjects( objectsToDisable , true );
			ToggleObjects( objectsToEnableAfterRepeat , false );

			cycleParts.ForEach( a => {
				a.Stop();
				a.event_finished -= CyclePartFinished;
				a.event_animEvent -= EnableProduction;
			} );

			if( event_finished != null ) 
				event_finished( this );
		}

		private void CyclePartFinished( BuildingAnimationCyclePart part )
		{
			int ind = cycleParts.IndexOf(part);
			if ( ind == cycleParts.Count - 1 )
			{
				if( playedCount < objectsToEnableAfterRepeat.Count )
                	ToggleObject( objectsToEnableAfterRepeat[ playedCount ] , true );
				
				playedCount++;

				if( repeatCount != -1  && playedCount == repeatCount )
				{
					Stop();
					return;
				}

				// Setting -1 makes the next index 0, so the chain loops: with 3 parts, finishing
				// part 2 restarts part 0.
				ind = -1;
			}

			var cycle = cycleParts[ ind + 1 ];
			cycle.Play();
		}

		/// <summary>
		/// Lets a part's animation event enable the current pass's object before the pass ends.
		/// CyclePartFinished then enables the same index again and advances.
		/// </summary>
		public void EnableProduction( BuildingAnimationCyclePart part )
		{
			if( playedCount < objectsToEnableAfterRepeat.Count )
            	ToggleObject( objectsToEnableAfterRepeat[ playedCount ] , true );
		}

		private void ToggleObjects( List< Object > objects , bool isEnabled )
		{
			objects.ForEach( a => ToggleObject( a , isEnabled ) );
		}

		/// <summary>
		/// Null entries are skipped. GameObjects are activated, particle systems are played or
		/// stopped, and anything else is cast to Behaviour and has its enabled flag set.
		/// </summary>
		public static void ToggleObject( Object obj , bool isEnabled )
		{
			if( obj == null )
				return;

			if( obj is GameObject )
				( obj as GameObject ).SetActive( isEnabled );
			else if( obj is ParticleSystem )
			{
				if( isEnabled )
                	( obj as ParticleSystem ).Play();
				else
					( obj as ParticleSystem ).Stop();
			}
			else
				( obj as Behaviour ).enabled = isEnabled;
		}
		

		private void Update () {
			cycleParts.Where( a => a.isPlaying ).Do( a => a.Update() );		
		}
	}
}
