/*
 * Drives one boost button from BoostsManager's state every frame. An unavailable boost is greyed
 * out and the component disables itself. A working boost shows the active sprite and a bar of
 * remaining work time. A boost cooling down shows a fill and a line that rise with cooldown
 * progress. When the cooldown line is still visible on the frame the boost becomes ready, an
 * effect and a sound play; OnClick asks BoostsManager to use the boost.
 */
using UnityEngine;

namespace TimeManagerEngine {
public class UIBoostItem : MonoBehaviour {

	public BoostsManager.BoostType boostType;
    
	public tk2dFilledSprite sprite_foreground;

	public tk2dBaseSprite sprite_background;
	public tk2dBaseSprite sprite_active;
	public tk2dUIProgressBar workTimeProgressBar;
	public tk2dBaseSprite sprite_coolDownLine;

	public float fill_minVal = 0.092f;
	public float fill_maxVal = 0.94f;

	public Vector3 coolDownLine_minPos = new Vector3(0f, -69.6f, -0.7f);
	public Vector3 coolDownLine_maxPos = new Vector3(0f, 19.0f, -0.7f);

    private Vector3 effectSpawnLocalPos = new Vector3(0f, 30f, -5f); // офсет партикла!

	public BoostsManager.Boost boost
	{
		get
		{
			// While the boost table does not exist yet, this returns null and Update does nothing.
			if (BoostsManager.I.boosts == null)
			{
				return null;
			}
			else
			{
				return BoostsManager.I.boosts[boostType];
			}
		}
	}

	void Update () 
	{   
		if (boost == null)
		{
			return;
		}

		if (!boost.isAvailable)
		{
			workTimeProgressBar.gameObject.SetActive (false);
			sprite_active.gameObject.SetActive (false);
			sprite_coolDownLine.gameObject.SetActive (false);
			sprite_background.gameObject.SetActive (true);
			sprite_background.color = new Color(0.5f, 0.5f, 0.5f);
			sprite_foreground.gameObject.SetActive (false);
			// After this, Update no longer runs, so the grey look stays until the component is
			// enabled again.
			this.enabled = false;
			return;
		}

		// Further down on the same frame, the line is hidden once the boost is ready, so this
		// fires once per cooldown end.
		if (sprite_coolDownLine.gameObject.activeSelf && boost.isReadyToUse)
		{
			OnBoostCooldownComplete();
		}

		sprite_active.gameObject.SetActive (boost.isWorking);
		workTimeProgressBar.gameObject.SetActive (boost.isWorking);

		sprite_background.gameObject.SetActive (!boost.isWorking);
		sprite_foreground.gameObject.SetActive (!boost.isWorking);
		sprite_coolDownLine.gameObject.SetActive (!boost.isReadyToUse && !boost.isWorking);
		if (!boost.isReadyToUse && !boost.isWorking)
		{
			float newValue = 1-boost.RemainingCooldownTime/ BoostsManager.BoostCooldownTime[boostType];
			// Cooldown progress from 0 to 1 is mapped into the range fill_minVal to fill_maxVal.
			// For example, 30 left of 60 gives 0.5, so the fill is 0.092 + 0.5*0.848 = 0.516. When
			// progress is about 1, the fill is snapped to 1.
			sprite_foreground.fillValue = newValue*(fill_maxVal-fill_minVal)+ fill_minVal;
			if (Mathf.Approximately(newValue, 1f))		
				sprite_foreground.fillValue = 1f;
			sprite_foreground.Build ();
			// The line moves linearly between its two positions, with y going from -69.6 at
			// progress 0 to 19 at progress 1.
			sprite_coolDownLine.transform.localPosition = newValue*(coolDownLine_maxPos-coolDownLine_minPos)+ coolDownLine_minPos;
		}


		if (boost.isWorking)
		{
			// The bar shows the fraction of work time left, falling from 1 to 0.
			float progress = boost.remainingWorkTime / BoostsManager.BoostWorkTime[boostType];
			workTimeProgressBar.Value = progress;
		}
	}

	void OnBoostCooldownComplete()
	{
		// звук появится тогда, когда буст будет гореть синим цветом и готов для использования!

        // спавным партикл!!
        EffectManager.I.CreateEffect(EffectType.kEffect_BoostAvailable, this.transform.position + effectSpawnLocalPos);
        AudioManager.I.PlaySound (AudioClipId.sound_bonus_ready);
	}

	public void OnClick()
	{
		BoostsManager.I.UseBoost(boostType);
	}
}
}
