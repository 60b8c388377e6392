/*
 * Tracks a monster's health and applies incoming damage, scaled first by element matchups and then
 * by a defence percentage, along with timed burning and defence-lowering effects. Other components
 * such as PropertySkill call ApplyDamage, ApplyBurning and ApplyLoweringProtection. Update ticks
 * burning damage, expires both effects on PauseManager time and feeds the HP progress bar. Start
 * must capture the starting HP and defence, because coeff_HP and the defence restore depend on
 * them. When HP reaches zero, E_Death is raised, corseBody is spawned and the parent object is
 * destroyed.
 */
using UnityEngine;

[AddComponentMenu("Tower Defence/Monster/DamageReceiver")]
public class DamageReceiver : MonoBehaviour 
{
	public GameObject pointGuiHp;
	public float precentDefence = 50;
	public float HP = 100;
	[System.NonSerialized]
	public float startHP = 100;
	public GameObject corseBody;
	public TypeElement vulnerability; //уязвимость 
	public TypeElement resistance; //сопротивляемости 
	
	I_GUI_ProgressBar HP_gui;
	float lastHitBurning = -1;
	/// <summary>
	/// Damage of the vulnerability element is multiplied by this and damage of the resistance
	/// element is divided by it.
	/// </summary>
	float influenceElements = 2; // влияние порода тауера от типа монстра
	float maxCoeffScale = 1.8f;
	
	/// <summary>
	/// maxHP and minHP bound only the body scaling in Start; they do not cap HP.
	/// </summary>
	float maxHP = 5000;
	float minHP = 100;


	/// <summary>
	/// The 0 branch keeps the bar from going negative after death.
	/// </summary>
	public float coeff_HP 
	{ get { return HP > 0 ? HP/startHP : 0; } }
	
	public event System.Action E_Death;

	public GameObject prefabFXBurningStart;//префаб эффекта позицилки горение
	public bool isBurning = false;
	float damageBurning = 1;
	float timeStartBurning;
	float timeBurning = 5;

	public GameObject prefabFXLowProtectedStart;//префаб эффекта понижения защиты
	public bool isLoweringProtection = false; //свойство снижения защиты ктиво
	float timeStartLoweringProtection;
	float startDefence;
	float timeLoweringProtection;

	/// <summary>
	/// ApplyDamage sets this flag and off_GUI_HP clears it, so the bar shows only for about 3
	/// seconds after the latest hit.
	/// </summary>
	bool isShowHPGUI;
	void Start()
	{
		HP_gui = pointGuiHp.GetComponent<I_GUI_ProgressBar>();
		startDefence = precentDefence;
		startHP = HP;

		// Scale grows with HP above minHP, then is clamped. For example, HP 1325 gives 1 +
		// 1225/4900*1.8 = 1.45, while HP 2550 gives 1.9, clamped to 1.8.
		if(HP > minHP)
		{
			float percentTexture = HP - minHP;
			float percent = 1 + percentTexture / (maxHP - minHP) * maxCoeffScale;
			percent = Mathf.Clamp(percent, 0, maxCoeffScale);
			// corseBody gets the same scale, so the object instantiated from it in Death carries
			// that scale.
			transform.root.localScale = corseBody.transform.localScale = Vector3.one * percent;
		}
	}

	void Update () 
	{
		// Ticks once per PauseManager second as fire damage, so vulnerability, resistance and
		// defence apply to burning too.
		if(isBurning && PauseManager.time > lastHitBurning + 1)
		{
			lastHitBurning = PauseManager.time;
			ApplyDamage(damageBurning, TypeElement.fire);
		}
		if(isBurning && PauseManager.time > timeStartBurning + timeBurning)
			isBurning = false;

		// Lowering ends by restoring the defence captured in Start, not the value from before the
		// lowering.
		if(isLoweringProtection && PauseManager.time > timeStartLoweringProtection + timeLoweringProtection)
		{
			isLoweringProtection = false;
			precentDefence = startDefence;
		}

		HP_gui.enabled = isShowHPGUI;
		if(isShowHPGUI)
			HP_gui.coefficientProgress = coeff_HP;
	}

	void OnGUI()
	{   

	}

	public void ApplyDamage(float damage, TypeElement typeElement)
	{
		// Dead monsters ignore further hits, so Death cannot be reached twice through here.
		if(HP <= 0) return;

		isShowHPGUI = true;
		// Each hit restarts the 3-second timer; the repeat only clears the flag again until the
		// next hit cancels it.
		if(IsInvoking("off_GUI_HP"))
			CancelInvoke("off_GUI_HP");

		InvokeRepeating("off_GUI_HP", 3, 3);

		float damageInMoment = 0;
		// Physical damage skips the element checks. If vulnerability and resistance are the same
		// element, vulnerability wins because it is tested first.
		if(typeElement == TypeElement.physics)
			damageInMoment = damage;
		else
		if(typeElement == vulnerability)
			damageInMoment = damage * influenceElements;
		else
		if(typeElement == resistance)
			damageInMoment = damage / influenceElements;
		else
			damageInMoment = damage;

		// Defence scales what gets through; Upend(x, 100) gives 100 - x, so defence 50 lets
		// half through, so 40 fire damage on a fire-vulnerable monster becomes 80, then 40.
		damageInMoment *= DigMetods.Upend(precentDefence, 100) / 100f;

		HP -= damageInMoment;

		if(HP <= 0)
		{
			Death();
		}
	}


	/// <summary>
	/// The event fires before destruction so subscribers still see the object; the parent is
	/// destroyed because this component sits on a child of the monster.
	/// </summary>
	void Death()
	{
		if(E_Death != null)
		    E_Death();
		Instantiate(corseBody, transform.parent.position, transform.parent.rotation);
		Destroy(transform.parent.gameObject);
	}

	public void ApplyBurning(float time, float damage)
	{
		float newBurningDamage = time * damage;
		// Despite its name this is the remaining burn time. It is multiplied by the new damage, so
		// a 3 s remainder against a 4 s burn at 2 damage gives 6 <= 8 and is replaced. After
		// expiry the remainder is negative, so any positive burn takes over.
		float oldBurningDamage = timeBurning - (PauseManager.time - timeStartBurning);
		if(oldBurningDamage * damage <= newBurningDamage)
		{
			// Only a fresh burn spawns the effect object; refreshing an active burn does not add
			// another.
			if(!isBurning)
			{
				GameObject newFX = Instantiate(prefabFXBurningStart, pointGuiHp.transform.position, pointGuiHp.transform.rotation) as GameObject;
				newFX.transform.parent = transform;
				newFX.transform.localPosition = Vector3.zero;
			}
			isBurning = true;
			damageBurning = damage;
			timeStartBurning = PauseManager.time;
			timeBurning = time;
		}
	}

	public void ApplyLoweringProtection(float time, float percentLowering)
	{
		// The cut is a percent of startDefence. With startDefence 50 and 40 percent lowering,
		// defence becomes 30.
		float percentProtect = startDefence - startDefence * percentLowering / 100f;
		// A lowering weaker than the current one is ignored; an equal or stronger one replaces it
		// and restarts its timer.
		if(percentProtect <= precentDefence)
		{
			if(!isLoweringProtection)
			{
				GameObject newFX = Instantiate(prefabFXLowProtectedStart, pointGuiHp.transform.position, transform.rotation) as GameObject;
				newFX.transform.parent = transform;
			}
			timeStartLoweringProtection = PauseManager.time;
			timeLoweringProtection = time;

			precentDefence = percentProtect;

			isLoweringProtection = true;
		}

	}

	void off_GUI_HP()
	{
		isShowHPGUI = false;
	}
}
