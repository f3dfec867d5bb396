/*
 * Builds permutations: GetComb adds every ordering of arr to the static comb, using used to mark
 * slots already placed. Callers reset both first, and n keys yield n! lists.
 */
using System.Collections.Generic;
using UnityEngine;
using InControl;

public class Keys : MonoBehaviour {
	public static List<List<Key>> comb;
	public static bool[] used;
	public static void GetComb(Key[] arr, int colindex, List<Key> c)
	{ 
		if (colindex >= arr.Length) {
			// A combination has been completed, store it.
			comb.Add(new List<Key>(c));
			return;
		}
	 
		for (int i = 0; i < arr.Length; i++) {
			if (!used[i]) {
				used[i] = true;
				c.Add(arr[i]);
				GetComb(arr, colindex + 1, c);
				c.RemoveAt(c.Count - 1);
				used[i] = false;
			}
		}
	}
}
