/*
 * Each frame compares two inspector MyVector3 values through custom operators that act on
 * component sums. The + operator returns the truncated integer total of all six components, and >
 * and < compare the two sums. C# requires > and < to be declared as a pair.
 */
using UnityEngine;

public class ExsampleOverideOperatior : MonoBehaviour {

	public MyVector3 vector1, vector2;
	public Vector3 v1, v2;

	public int summVector = 0;

	public bool resultCompare = false;

	void Start () {

	}

	void Update () {

		summVector = (vector1 + vector2);

		if(vector1 > vector2)
		{
			resultCompare = true;
		}
		else
		{
			resultCompare = false;
		}
	}
}

[System.Serializable]
public class MyVector3 {

	public float x, y, z;

	public static int operator +(MyVector3 var1, MyVector3 var2)
	{
		// Example: (1.5,1,1) + (1,1,1) sums to 6.5 and returns 6; the cast truncates toward zero,
		// so -6.5 gives -6.
		return (int)(var1.x + var1.y + var1.z + var2.x + var2.y + var2.z);
	}

	public static bool operator > (MyVector3 op1, MyVector3 op2)
	{
		if(op1.x + op1.y + op1.z > op2.x + op2.y + op2.z)
		{
			return true;
		}

		return false;
	}

	public static bool operator < (MyVector3 op1, MyVector3 op2)
	{
		if(op1.x + op1.y + op1.z < op2.x + op2.y + op2.z)
		{
			return true;
		}
		
		return false;
	}
}
