/*
 * Previews one prefab at a time from three inspector arrays, grouped by Awake into a list of lists
 * and browsed with the keyboard. Awake also stores the instance in a static field, so the static
 * Show, Hide and CreateObj must not run before it. Arrow keys move the index within a group or
 * across groups, wrapping at both ends, and then call Show. Show destroys the previous preview,
 * instantiates the chosen prefab, and reactivates the camera and children that Hide turned off.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class HintDemo : MonoBehaviour {
	public  GameObject[] monsters		= new GameObject[0];
	public  GameObject[] towers			= new GameObject[0];
	public  GameObject[] spells			= new GameObject[0];

	public  List<List<GameObject>> demos = new List<List<GameObject>>();

	public static bool isActive = true;

	/// <summary>
	/// Inspector-visible indices that the key handlers edit; Show copies them into the static pair
	/// that CreateObj reads.
	/// </summary>
	public  int			_indexActiveObject;
	public  int			_indexActiveArray;

	private static int		indexActiveObject	= -1;
	private static int		indexActiveArray	= -1;

	private static HintDemo i;

	private GameObject demoObject;

	public Texture		outputImage;

	public static Texture OutputImage{
		get  { return i.outputImage; }
	}
	public	Transform	pointInstantiate;
	public Camera 		cam;

	void  Awake() {
		i = this;
		demos.Add(monsters.ToList());
		demos.Add(towers.ToList());
		demos.Add(spells.ToList());


	}
	void Start () {
	
	}
	
	void Update () {

		if(Input.GetKeyDown(KeyCode.R))
		{
			Show(_indexActiveArray,_indexActiveObject);

		}
		if(Input.GetKeyDown(KeyCode.RightArrow))
		{
			NextContent();
		}
		if(Input.GetKeyDown(KeyCode.LeftArrow))
		{
			PreviewContent();
		}
		if(Input.GetKeyDown(KeyCode.DownArrow))
		{
			NextType();
		}
		if(Input.GetKeyDown(KeyCode.UpArrow))
		{
			PreviewType();
		}
		
		
	}
	private void NextContent ()
	{
		_indexActiveObject++;
		
		// Wraps forward: with three entries, index 3 goes back to 0.
		if(_indexActiveObject >= demos[_indexActiveArray].Count)
		{
			_indexActiveObject = 0;
		}
		Show(_indexActiveArray,_indexActiveObject);

	}
	private void PreviewContent()
	{
		_indexActiveObject--;
		
		if(_indexActiveObject < 0)
		{
			// Wraps backward: with three entries, index -1 becomes 2.
			_indexActiveObject = demos[_indexActiveArray].Count - 1;
		}
		Show(_indexActiveArray,_indexActiveObject);
	}

	private void NextType()
	{
		// Changing group restarts at its first entry, because the old index may exceed the new
		// group's length.
		_indexActiveObject = 0;
		_indexActiveArray++;

		if(_indexActiveArray >= demos.Count)
		{
			_indexActiveArray = 0;
		}
		Show(_indexActiveArray,_indexActiveObject);
	}
	private void PreviewType()
	{
		_indexActiveObject = 0;
		_indexActiveArray--;

		if(_indexActiveArray < 0)
		{
			_indexActiveArray = demos.Count - 1;
		}
		Show(_indexActiveArray,_indexActiveObject);
	}
	
	
	public static void Hide()
	{
		isActive = false;
		// Only the children are deactivated, so this component stays active and Update still reads
		// keys.
		foreach(Transform child in i.gameObject.transform)
		{
			child.gameObject.SetActive(false);
		}
		i.cam.enabled = false;
		i.cam.GetComponent<AudioListener>().enabled = false;
	}
	
	
	public static void Show(int type,int value)
	{
		i.cam.GetComponent<AudioListener>().enabled = true;
		i.cam.enabled = true;
		if(i.demoObject != null)
			Destroy(i.demoObject);
		indexActiveArray = type;
		indexActiveObject = value;
		
		CreateObj();
		
		if(!isActive)
		{
			foreach(Transform child in i.gameObject.transform)
			{
				child.gameObject.SetActive(true);
			}
			isActive = true;
		}
		
	}
	/// <summary>
	/// Restores the children only; the camera stays off and no preview is created.
	/// </summary>
	public static void Show()
	{
		if(!isActive)
		{
			foreach(Transform child in i.gameObject.transform)
			{
				child.gameObject.SetActive(true);
			}
			isActive = true;
		}
	}
	static void CreateObj ()
	{
		
		i.demoObject = (GameObject)Instantiate(i.demos[indexActiveArray][indexActiveObject],i.pointInstantiate.position,i.pointInstantiate.rotation);
		i.demoObject.transform.parent = i.gameObject.transform.root;
		// Set after parenting, so the scale is relative to the root.
		i.demoObject.transform.localScale = Vector3.one;
	}
	

}
