/*
 * Marks the object carrying this component to survive scene loads, starting from its Awake.
 */
using UnityEngine;

public class UnDestroyObject : MonoBehaviour
{
	void Awake()
	{
		GameObject.DontDestroyOnLoad( this );
	}
}
