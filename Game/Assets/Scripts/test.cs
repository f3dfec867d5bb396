/*
 * Component that does nothing; its only method, Main, is empty.
 */
using UnityEngine;
using System;

[Serializable]
public class test : MonoBehaviour
{
	public void Main()
	{
		
	}
	
}
