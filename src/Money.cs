/*
 * Holds an available resource amount behind a static accessor that finds the scene's instance on
 * first use and caches it.
 */
using UnityEngine;

public class Money : MonoBehaviour 
{
    public static Money thisComponent;

    public static Money i
    {
        get
        {
            if(thisComponent == null)
            {
                thisComponent = FindObjectOfType<Money>();
            }
            return thisComponent;
        }
        set
        {
            thisComponent = value;
        }
    }

    public int _availableResource = 10;


	void Start () 
	{

	}

	void Update () 
	{
	
	}
}
