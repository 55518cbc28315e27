/*
 * On start, hides the first active object tagged "WTF", if there is one.
 */
using UnityEngine;

public class DisableGameObj : MonoBehaviour
{
	void Start()
	{
		GameObject go = GameObject.FindGameObjectWithTag("WTF");
		if (go != null)
		{
			go.SetActive(false);
		}
	}
}
