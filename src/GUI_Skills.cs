/*
 * Drives the battle spell bar. Each skill entry takes its cost, prefabs and radius from the
 * StaticBaseInformation.spells entry at the same index, and it refreshes whenever OpenLockManeger
 * reports a change in locked spells. Each Update aims every armed skill. It raycasts from the
 * mouse to put a preview on a monster or on the ground, and casts on release. It then refreshes
 * affordability and handles button clicks. A click either casts right away, arms aiming, or hands
 * the purchase to BuyContentInButtle. Casting spawns the prefab, sets targets, disarms the skill
 * and deducts its cost. All skills share a single preview object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// GUI visualisation system skills
/// </summary>
public class GUI_Skills : MonoBehaviour {
  private static GUI_Skills thisComponent;
  public static GUI_Skills i {
    get{
      if(thisComponent == null) thisComponent = FindObjectOfType(typeof(GUI_Skills)) as GUI_Skills;
      return thisComponent;
    }
  }

  
  /// <summary>
  /// The position of an entry in the skills list is its spell index.
  /// </summary>
  [System.Serializable]
  public class SkillForGUI{
    public string name = "defaut name";
    
    public TypeScaleUsingSkill typeScaleUsing;
    public EnumTargetsTag targetTag;
    public float distanceImpacts = 1;
    
    public GameObject prefab;
    public GameObject temporaryPrefab;
    public int cost;
    public bool isReady;
    
    public I_GUI_ButtonTouch buttonGUI;
    public I_GUI_Text textCost;
    
    
    /// <summary>
    /// indexElement must be a valid index into StaticBaseInformation.i.spells. The loop that calls
    /// this runs to skills.Count, so the skills list must not outnumber the spells.
    /// </summary>
    public void GetInformationOf_SBI(int indexElement){
      cost = StaticBaseInformation.i.spells[indexElement].cost;
      textCost.text = cost.ToString();
      prefab = StaticBaseInformation.i.spells[indexElement].prefabSpell;
      temporaryPrefab = StaticBaseInformation.i.spells[indexElement].temporaryPrefab;
      distanceImpacts = StaticBaseInformation.i.spells[indexElement].radiusImpactDo;

      // onLock takes the unlock test result; cost text and casting later check it together with
      // onGUI.
      buttonGUI.onLock = OpenLockManeger.i.TestOnLockSpells(indexElement);
    }
  }
  public List<SkillForGUI> skills = new List<SkillForGUI>();
    
  public Transform pivotSpell;
  public LayerMask maskGround, maskMonster;
  /// <summary>
  /// A single preview is shared by every skill, so only one skill can show a preview at a time.
  /// </summary>
  GameObject temporarySkill;
  Event e;

  void Awake () {
  }
  
  void Start () {
    if(Application.isPlaying)
    {
      GetInformationOf_SBI();
      // The handlers are subscribed after the first fill, so they run again each time the lock
      // state changes.
      OpenLockManeger.i.ChangeLockedSpell += GetInformationOf_SBI;
      
      
    TestOnNewContent();
    OpenLockManeger.i.ChangeLockedSpell += TestOnNewContent;

    }
  }

  void GetInformationOf_SBI(){
    for(int i = 0; i < skills.Count; i ++){
      skills[i].GetInformationOf_SBI(i);
    }
  }

  void Update () {
    foreach(SkillForGUI skill in skills){

      Ray camToMouse = Camera.main.ScreenPointToRay(Input.mousePosition);
      RaycastHit raycastHit = new RaycastHit();
      
      if(skill.isReady)
      {
        
        bool isHitGround = false;
        bool isHitMonster = false;

        // A "one" skill raycasts against monsters, an "area" skill against the ground. Any other
        // type leaves both hit flags false.
        if(skill.typeScaleUsing == TypeScaleUsingSkill.one)
          isHitMonster = Physics.Raycast(camToMouse, out raycastHit, Mathf.Infinity, maskMonster);
        else if (skill.typeScaleUsing == TypeScaleUsingSkill.area)
          isHitGround = Physics.Raycast(camToMouse, out raycastHit, Mathf.Infinity, maskGround);
        
        switch(skill.typeScaleUsing){
            //use on one target
          case TypeScaleUsingSkill.one:
            // The preview is created on a hit when none exists, and destroyed when the ray misses.
            if(temporarySkill == null && isHitMonster){
              temporarySkill = Instantiate(skill.temporaryPrefab) as GameObject;
              temporarySkill.name = "temporarySkill " + skill.prefab.name;
            }else if(temporarySkill != null && !isHitMonster)Destroy(temporarySkill.gameObject);
            
            // The preview snaps to the root of the hit collider's hierarchy rather than to the hit
            // point.
            if(temporarySkill!=null && isHitMonster)
            temporarySkill.transform.position = raycastHit.collider.transform.root.position;
            
            // Casts on left-button release, with the hit collider's GameObject as the target.
            if(temporarySkill!=null && isHitMonster && Input.GetKeyUp("mouse 0")){
              CreateSkill(skill, raycastHit.point, raycastHit.collider.gameObject);
            }
            break;
            //use on area
          case TypeScaleUsingSkill.area:
            if(temporarySkill == null && isHitGround){
              temporarySkill = Instantiate(skill.temporaryPrefab) as GameObject;
              temporarySkill.name = "temporarySkill " + skill.prefab.name;
              
              // The preview's RadiusDoTower radius is set to the skill's impact distance.
              if(temporarySkill.GetComponentInChildren<RadiusDoTower>()){
                temporarySkill.GetComponentInChildren<RadiusDoTower>().radius = skill.distanceImpacts;
              }

            }else if(temporarySkill != null && !isHitGround) Destroy(temporarySkill.gameObject);

            // This repeats the ground raycast. An area skill casts at the hit point, with no
            // target, on mouse release or when the first touch ends.
            if (Physics.Raycast(camToMouse, out raycastHit, Mathf.Infinity, maskGround))
            {
              if(temporarySkill != null)
                temporarySkill.transform.position = raycastHit.point;
              
              if(temporarySkill!=null){
                if(Input.GetKeyUp("mouse 0") || (Input.touches.Length > 0 && Input.touches[0].phase == TouchPhase.Ended)) 
                  CreateSkill(skill, raycastHit.point, null);
              }
            }
            break;
            //use on all
          case TypeScaleUsingSkill.all:
            // "all" skills do no aiming; they are cast when the button is clicked.
            break;
       }
      }
    }
        
        
        
        
        for(int i = 0; i < skills.Count; i ++){
          // onGUI means the player can afford the skill, for example 50 resources against a cost
          // of 40. The cost text shows only when the skill is affordable and unlocked and the game
          // has started.
          skills[i].buttonGUI.onGUI = Money.i._availableResource >= skills[i].cost;
          skills[i].textCost.currentEnable = (skills[i].buttonGUI.onGUI && skills[i].buttonGUI.onLock && GameMenu.i.isGameStarted);
        
          if (skills[i].buttonGUI.isClickButton()){
          BuildingArea.DisablePods();  
            
      if (skills[i].buttonGUI.onGUI && skills[i].buttonGUI.onLock){
            // An "all" skill is cast at pivotSpell at once. Other skills are armed at the end of
            // the frame, and targeting starts on a later Update. The camera controller stays
            // disabled while aiming, and CreateSkill turns it back on.
            if (skills[i].typeScaleUsing == TypeScaleUsingSkill.all)
              CreateSkill(skills[i], pivotSpell.position, null);
            else {
              StartCoroutine(DelayApllyReadyToUseSkill(skills[i]));
              CameraControler.i.enabled = false;
            }
        }else{
          // This gives the shortfall. For example, 30 resources against a cost of 50 gives -20,
          // then 20; 60 against 50 gives 0.
          int result = (Money.i._availableResource - skills[i].cost);
          if (result < 0){ 
            result *= -1;
          }else{
            result = 0;
          }
          // The first two flags report a lack of money and a locked spell.
          BuyContentInButtle.i.ProgrammRecervedPurchase(!skills[i].buttonGUI.onGUI, !skills[i].buttonGUI.onLock, 3, i, skills[i].cost);   
        }
          }
        }
    }

    /// <summary>
    /// Turns the camera back on, removes the preview, and spawns the prefab at the position. It
    /// gives the target to every PropertySkill in the new object, disarms the skill and charges its
    /// cost.
    /// </summary>
    private void CreateSkill(SkillForGUI skill, Vector3 position, GameObject newTarget)
    {
      CameraControler.i.enabled = true;
        Destroy(temporarySkill);    //остановить 
        GameObject go = Instantiate(skill.prefab, position, Quaternion.identity) as GameObject; //создать скилл заскринскиллом
        go.name = "skill " + skill.prefab.name;
        PropertySkill[] propertiesSkill = go.GetComponentsInChildren<PropertySkill>();
        foreach (PropertySkill property in propertiesSkill)
        {
            property.target = newTarget;
        }
        skill.isReady = false; //спрятать
        Money.i._availableResource -= skill.cost; //платить
    }

  /// <summary>
  /// Spawns the skill at pivotSpell and disarms it, without charging the cost or setting targets.
  /// </summary>
  public void CreateSkill(int indexSkill){
    //start create sweapon
        CameraControler.i.enabled = true;
    Destroy(temporarySkill);
    GameObject newSkill = Instantiate(skills[indexSkill].prefab, pivotSpell.position, Quaternion.identity) as GameObject;
    newSkill.name = "skill " + skills[indexSkill].prefab.name;
    
    skills[indexSkill].isReady = false;

  }

  /// <summary>
  /// Charges the cost and spawns at pivotSpell, but leaves isReady and the camera untouched.
  /// </summary>
  public void BuySkill(int indexSkill){
    Money.i._availableResource -= skills[indexSkill].cost;
    GameObject newSkill = Instantiate(skills[indexSkill].prefab, pivotSpell.position, Quaternion.identity) as GameObject;
    newSkill.name = "skill " + skills[indexSkill].prefab.name;
  }

    private IEnumerator DelayApllyReadyToUseSkill(SkillForGUI skill)
    {
        yield return new WaitForEndOfFrame();
        skill.isReady = true;
    }
  
  //показать систему построек
  public IEnumerator Show(){
    // GameMenu.ProgrammStartSpawn waits on this before it marks the game as started.
    I_GUI.SetEnableInChildren(gameObject, true);
    I_GUI_Animation.PlayAnimateInChildren(gameObject, true);
    yield return I_GUI_Animation.WaintEndGroupAnimation(gameObject);
  }

  /// <summary>
  /// Plays the hide animation on each button and cost text without disabling them.
  /// </summary>
  public void PlayAnimateHide(){

    foreach(SkillForGUI element in skills)
    {
      element.buttonGUI.GuiAnimation.PlayAnimateHide();
      element.textCost.GuiAnimation.PlayAnimateHide();
    }

  }

  void TestOnNewContent(){
    // A spell that Profile has not yet recorded as opened but is now unlocked gets announced,
    // applied and then recorded. The record stops it from being announced again.
    for(int i = 0; i < Mathf.Min(skills.Count,StaticBaseInformation.i.spells.Count); i ++){
      if(Profile.TestOpenContentSpells(i) == false){
        if(OpenLockManeger.i.TestOnLockSpells(i)){
      NewContentMessage.i.AddContentForShow(EnumTypeContent.spell,i);
      BaseContent.i.ApplyOpeningSpell(i);    
      Profile.SetNewOpenContentSpell(i);
        }
      }
    }
  }
}
