/*
 * Drives the level's star timer. Start resets the player's star count to 3, shows the level number
 * and launches a coroutine that advances levelTime every 0.2 s. Time advances only in classic game
 * mode, and only while neither the FreezeTime boost nor PauseTimer is active. TaskManager's
 * thresholds endCodtitionAmount03, 02 and 01 are crossed in that order. Each crossing lowers
 * currStarsAmount, hides one star with a particle effect and moves currIndex on, while the fill
 * bar is interpolated within the current segment. The coroutine ends when currIndex reaches 3.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine {
public class TimerPanel : wqLocalSingletonBehaviour<TimerPanel> {
#region API
    public tk2dTextMesh levelNumber;

	public tk2dFilledSprite TimeProgresFill;
	
    public GameObject timeProgressFiller;

	public ParticleSystem hideEffect;

	public GameObject[] stars;
	public Animation[] starsAnims;

	private float[] progressValue = new float[ 3 ] { 0.5f, 0.25f, 0f };
	private bool[] isNeedHidding = new bool[ 3 ]{ true, true, true };
    private bool[] isNeedAnimating = new bool[3] { true, true, true };
    private bool[] isNeedAlert = new bool[3] { true, true, true };

    private Vector3 hideEffectPos = Vector3.zero;
	private float levelTime;
	private int currIndex;

    public bool PauseTimer;
    private float offLevelTimeToAnim = 5f;
    private float alertDelaySeconds = 10f;
    #endregion

	//============================================================================================
	void Start()
	{
		Player.Instance.currStarsAmount = 3;
        if ( Player.I.SelectedLevelsMode == LevelsModeEnum.classicLevels ) // если да, то обычные уровни
        { 
		levelNumber.text = Player.Instance.CurrentLevel.ToString();
        }
        else
        {
            // Bonus levels show their number offset by 50, so bonus level 3 shows 53.
            levelNumber.text = (Player.Instance.CurrentLevelBonus + 50).ToString();
        }
        levelNumber.Commit();
		StartCoroutine( IE_UpdateTimer() );
	}
	//============================================================================================
	IEnumerator IE_UpdateTimer()
	{
		while( currIndex < 3 )
		{
			yield return new WaitForSeconds( 0.2f );

            // Each tick adds 0.2 times gameTimeScale. For example, at scale 2 a tick adds 0.4 to
            // levelTime.
            float curDTime = 0.2f * AppTimer.Instance.gameTimeScale;
            // Outside classic game mode, curDTime stays 0, so levelTime never grows and no star is
            // ever lost.
            if (Player.Instance.SelectedGameMode == GameMode.classicMode)
            {
                curDTime = 0.2f * AppTimer.Instance.gameTimeScale;
            }
            else
            {
                curDTime = 0f;
            }
            // BoostsManager
            if (BoostsManager.I.boosts[BoostsManager.BoostType.FreezeTime].isWorking)
            {
                curDTime = 0f;
            }
            
            if (PauseTimer )
            {
                curDTime = 0f;
            }

			levelTime += curDTime;

            // A star's warning animation and clock sound start once less than offLevelTimeToAnim
            // (5) is left before its threshold. For example, with a threshold of 60 and levelTime
            // 55.2, 4.8 is left. The else-if chain plays at most one per tick, earliest threshold
            // first.
            if (isNeedAnimating[0] && offLevelTimeToAnim > TaskManager.Instance.endCodtitionAmount03 - levelTime)
            {
                starsAnims[0].Play();
                isNeedAnimating[0] = false;
                AudioManager.I.PlaySound(AudioClipId.sound_clocking);
            }
            else if (isNeedAnimating[1] && offLevelTimeToAnim > TaskManager.Instance.endCodtitionAmount02 - levelTime)
            {
                starsAnims[1].Play();
                isNeedAnimating[1] = false;
                AudioManager.I.PlaySound(AudioClipId.sound_clocking);
            }
            else if (isNeedAnimating[2] && offLevelTimeToAnim > TaskManager.Instance.endCodtitionAmount01 - levelTime)
            {
                starsAnims[2].Play();
                isNeedAnimating[2] = false;
                AudioManager.I.PlaySound(AudioClipId.sound_clocking);
            }

            #region Alert!
            if (isNeedAlert[0] && (levelTime + alertDelaySeconds) >= TaskManager.I.endCodtitionAmount03)
            {
                isNeedAlert[0] = false;
            }
            if (isNeedAlert[1] && (levelTime + alertDelaySeconds) >= TaskManager.I.endCodtitionAmount02)
            {
                isNeedAlert[1] = false;
            }
            if (isNeedAlert[2] && (levelTime + alertDelaySeconds) >= TaskManager.I.endCodtitionAmount01)
            {
                isNeedAlert[2] = false;
            }
            #endregion

            // Crossing endCodtitionAmount03 drops the stars to 2 and starts the second fill
            // segment. Because of the else-if chain, at most one star is lost per tick; a later
            // threshold that has also been passed is handled on the next tick.
            if ( isNeedHidding[ 0 ] && levelTime >= TaskManager.Instance.endCodtitionAmount03 )
			{
				Player.Instance.currStarsAmount = 2;
				isNeedHidding[ 0 ] = false;
				StartCoroutine( IE_HideStar( 0 ) );
				currIndex = 1;
			}
			else if( isNeedHidding[ 1 ] && levelTime >= TaskManager.Instance.endCodtitionAmount02 )
			{
				Player.Instance.currStarsAmount = 1;
				isNeedHidding[ 1 ] = false;
				StartCoroutine( IE_HideStar( 1 ) );
				currIndex = 2;
			}
			else if( isNeedHidding[ 2 ] && levelTime >= TaskManager.Instance.endCodtitionAmount01 )
			{
				Player.Instance.currStarsAmount = 0;
				isNeedHidding[ 2 ] = false;
				StartCoroutine( IE_HideStar( 2 ) );
				currIndex = 3;
			}

			if( currIndex == 0 )
			{
				// Segment 0 runs from full (1) down to progressValue[0] = 0.5 as levelTime goes
				// from 0 to the first threshold. For example, a threshold of 60 at levelTime 30
				// gives 1 - 0.5*0.5 = 0.75.
				TimeProgresFill.fillValue = 1f - ( 1f - progressValue[ 0 ] ) * ( levelTime / TaskManager.Instance.endCodtitionAmount03 );
			}
			else if( currIndex == 1 )
			{
				// Segment 1 goes from 0.5 to 0.25 between the first and second thresholds, which
				// must rise strictly for this division. For example, thresholds 60 and 90 at
				// levelTime 75 give 0.5 - 0.25*15/30 = 0.375.
				TimeProgresFill.fillValue = progressValue[ 0 ] - ( progressValue[ 0 ] - progressValue[ 1 ] ) * ( levelTime - TaskManager.Instance.endCodtitionAmount03 ) / 
					( TaskManager.Instance.endCodtitionAmount02 - TaskManager.Instance.endCodtitionAmount03 );
			}
			else if( currIndex == 2 )
			{
				// Segment 2 goes from 0.25 down to 0 between the second and third thresholds.
				TimeProgresFill.fillValue = progressValue[ 1 ] - ( progressValue[ 1 ] - progressValue[ 2 ] ) * ( levelTime - TaskManager.Instance.endCodtitionAmount02 ) / 
					( TaskManager.Instance.endCodtitionAmount01 - TaskManager.Instance.endCodtitionAmount02 );
			}
			else if( currIndex == 3 )
			{
				TimeProgresFill.fillValue = 0;
			}

			TimeProgresFill.ForceBuild();
		}
	}
	//============================================================================================
	IEnumerator IE_HideStar( int index )
	{
		// The star vanishes at once. The shared effect is moved to the star's position but keeps
		// its own z.
		stars[ index ].SetActive( false );

		hideEffectPos = stars[ index ].transform.localPosition;
		hideEffectPos.z = hideEffect.transform.localPosition.z;
		hideEffect.transform.localPosition = hideEffectPos;
		hideEffect.gameObject.SetActive( true );
		hideEffect.Play();
        // Losing the last star hides the filler right away. After the effect ends and a further
        // 0.2 s pause, the fill sprite is hidden too.
        if (index == 2)
        {
			timeProgressFiller.SetActive( false );
        }
		// Waits frame by frame until the particle system stops playing.
		while( hideEffect.isPlaying )
		{
			yield return 0;
		}
		yield return new WaitForSeconds( 0.2f );
		hideEffect.gameObject.SetActive( false );
		if( index == 2 )
		{
			TimeProgresFill.gameObject.SetActive( false );
		}
	}
}
}
