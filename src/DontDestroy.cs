/*
 * Keeps its game object alive through scene loads once Start has run.
 */
using UnityEngine;

public class DontDestroy: MonoBehaviour
{
	private void Start()
	{
		DontDestroyOnLoad(gameObject);
	}
}
