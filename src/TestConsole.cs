/*
 * Keeps a newest-first log of messages with a parallel list of colours, reachable through the
 * static i.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class TestConsole : MonoBehaviour 
{
	public I_GUI rect;
	public List<string> listMessages = new List<string>();
	public List<Color> listColors = new List<Color>();
	public int maxLength;
	public bool on = true;
	public static TestConsole i;

	void Awake()
	{
		// Set only in play mode, because the component also runs in the editor.
		if(Application.isPlaying) i = this;
	}
	
	void Update () 
    {
		
    }
	
	void OnGUI ()
	{
		
	}
	
	/// <summary>
	/// New entries go to index 0, and the oldest entry is dropped once the count reaches maxLength,
	/// so at most maxLength - 1 remain. With maxLength 5, the fifth insert trims back to 4; with a
	/// maxLength of 1 or less, nothing is kept.
	/// </summary>
	public void Add(string message)
	{
		listMessages.Insert(0,message);
		if(listMessages.Count>=maxLength)
		{
			listMessages.RemoveAt(listMessages.Count-1);
		}
		listColors.Insert(0,Color.white);
		if(listColors.Count>=maxLength)
		{
			listColors.RemoveAt(listColors.Count-1);
		}
	}
	public void Add(string message,Color color)
	{
		listMessages.Insert(0,message);
		if(listMessages.Count>=maxLength)
		{
			listMessages.RemoveAt(listMessages.Count-1);
		}
		listColors.Insert(0,color);
		if(listColors.Count>=maxLength)
		{
			listColors.RemoveAt(listColors.Count-1);
		}
	}
}
