/*
 * Holds the defended base's health as a static value and grows the scene resource over time. The
 * accessor i returns the registered instance or looks one up. Awake registers it and resets HP to
 * 100. Start copies the available money, and Update refreshes the HP bar. Once isGameStarted is
 * set (SpawnSystem.BeginSpawnMonster does so), Update adds one unit at a time to both
 * resourceInScene and Money.i._availableResource. Static ApplyDamage lowers HP, triggers defeat at
 * zero and briefly unmutes the AudioSource.
 */
using UnityEngine;
using System.Collections;

public class DefenderObject : MonoBehaviour 
{
	private static DefenderObject thisComponent;
	public I_GUI_ProgressBar hpTowerBar;

	float maxHP;

    /// <summary>
    /// Static so ApplyDamage needs no instance; Awake resets it to 100 for each new instance.
    /// </summary>
    public static float HP = 7;

	public bool isGameStarted;

	public int resourceInScene;
	public int startResourceInScene;
	public float resourcePerSecond = 1;
	public float acelerationGrownResource = 0.01f;
	float previewTimeAddResource = -1;

	AudioSource sound; 
	public float soundTime = 0.8f;

	public static DefenderObject i
	{
		get
		{ 
			if(thisComponent == null)
			{
				thisComponent = FindObjectOfType<DefenderObject>();
			}
			return thisComponent;
		}
		set
		{
			thisComponent = value;
		}
	}

	public static float power
	{
		get
		{
			// Gives HP as a percent of maxHP, or 0 when there is no instance.
			return i == null || i.maxHP == 0 ? 0 : 100 * HP / i.maxHP;
		}
	}

	void Awake()
	{
		i = this;
		HP = maxHP = 100;
		sound = GetComponent<AudioSource>();
	}

	void Start()
	{
		resourceInScene = Money.i._availableResource;
		startResourceInScene = Money.i._availableResource;
	}

	void Update()
	{
		hpTowerBar.coefficientProgress = HP / maxHP;

		// The rate climbs with real time even before the game starts. With the defaults, after 60
		// s it is 1.6, so one unit is added every 0.625 s.
		resourcePerSecond += Time.deltaTime * acelerationGrownResource;

		if(isGameStarted && PauseManager.time > previewTimeAddResource + 1 / resourcePerSecond)
		{
			previewTimeAddResource = PauseManager.time;
			resourceInScene ++;
			Money.i._availableResource ++;
		}
	}

	public static void ApplyDamage(float damage, bool isNotDeath = false)
	{
		if(HP <= 0) return;

		HP -= damage;

		// A non-lethal hit leaves at least 1 HP and also plays no sound.
		if(HP < 1 && isNotDeath)
			HP = 1;

		if(HP <= 0)
			GUIFinalWindow.i.CallEventDefeat();

		if(!isNotDeath && i.sound != null)
			i.PlaySound();
	}



	/// <summary>
	/// The running coroutine is stopped first, so each new hit restarts the soundTime window before
	/// the source is muted again.
	/// </summary>
	void PlaySound()
	{
		StopCoroutine ("PlaySoundCor");
		Debug.Log("Mute off");
		sound.mute = false;
		StartCoroutine ("PlaySoundCor");
	}

	IEnumerator PlaySoundCor()
	{
		yield return new WaitForSeconds(soundTime);
		Debug.Log("Mute on");
		sound.mute = true;
	}
}
