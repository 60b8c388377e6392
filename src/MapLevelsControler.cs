/*
 * Holds references to the level buttons, a back button and a scale flag; its Unity callbacks have
 * empty bodies.
 */
using UnityEngine;

public class MapLevelsControler : MonoBehaviour {
  public bool isBigScale;
  public I_GUI_ButtonTouch[] butonsLevels;
  public I_GUI_ButtonTouch buttonBack;
  
  private I_GUI_Animation lastAnimate;

  void Start () {
  }
  
  void Update () {
  }

  void OnMouseUpAsButton(){
  }
}
