using UnityEngine;
using System;

[Serializable]
public class test : MonoBehaviour
{
	public new void Main()
	{
		
	}
	
}
