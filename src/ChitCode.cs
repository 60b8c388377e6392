/*
 * Provides test shortcuts. Two on-screen buttons and several keys add resources, shake the camera,
 * deal damage to every AI_Enemy, open the victory or defeat window and step the time scale. A
 * context-menu command unlocks a level, tower or spell by numberLock.
 */
using UnityEngine;

public class ChitCode : MonoBehaviour 
{
	public enum TypeLock
	{
		level,
		tower,
		spell
	}
	public I_GUI_Button buttonAddEnergy,buttonAddDonate;
	
	public TypeLock typeLock;
	
	public int numberLock;
	
	#region test module
	private void Awake()
	{
		// A component left disabled in the scene destroys both buttons here; Update, which reads
		// them, does not run while the component is disabled.
		if(enabled == false)
		{
			Destroy(buttonAddDonate.gameObject);
			Destroy(buttonAddEnergy.gameObject);
		}
	}
	private void Start()
	{
		// In scenes with a build index below 3, the buttons stay but their components are
		// disabled.
		if(Application.loadedLevel < 3)
		{
			buttonAddEnergy.enabled = false;
			buttonAddDonate.enabled = false;
		}
	}
	
	private void Update()
	{
		if(buttonAddEnergy.isClickButton()) Money.i._availableResource += 100;
		if(buttonAddDonate.isClickButton())Profile.donateMoney += 10;
		if(Input.GetKeyDown("1"))
		{
			Camera.main.GetComponent<CameraShake>().Play(0.2f);
		}
		if(Input.GetKeyDown("k"))
		{
			AI_Enemy[] enemyObjects = FindObjectsOfType<AI_Enemy>();
			foreach(AI_Enemy enemy in enemyObjects)
			{
				enemy.gameObject.GetComponent<DamageReceiver>().ApplyDamage(100000, TypeElement.none);
			}
		}
		
		if(Input.GetKeyDown("[4]"))
		{
			GUIFinalWindow.i.CallEventVictory();	
		}
		if(Input.GetKeyDown("[5]"))
		{
			GUIFinalWindow.i.CallEventDefeat();	
		}
		// Both "[+]" checks fire on the same press, so one keypad-plus press adds 500 resource and
		// 10 donateMoney together.
		if(Input.GetKeyDown("[+]"))
			Money.i._availableResource += 500;
		
		if(Input.GetKeyDown("[+]"))
			Profile.donateMoney += 10;
		
		
		if(Input.GetKeyDown("="))
		{
			// Each press steps by 0.5 within 0..5; for example 4.5 becomes 5.0 and further presses
			// leave it at 5.
			Time.timeScale += 0.5f;
			Time.timeScale = Mathf.Clamp(Time.timeScale, 0, 5);
		}
		if(Input.GetKeyDown("-"))
		{
			Time.timeScale -= 0.5f;
			Time.timeScale = Mathf.Clamp(Time.timeScale, 0, 5);
		}
	}
	
	[ContextMenu("Command")]
	void Command()
	{
		if(typeLock == TypeLock.level) OpenLockManeger.UnlockLevel(numberLock);
		if(typeLock == TypeLock.tower) OpenLockManeger.UnlockTower(numberLock);
		if(typeLock == TypeLock.spell) OpenLockManeger.UnlockSpell(numberLock);
	}
	#endregion
}
