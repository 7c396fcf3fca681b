/*
 * Unity component whose Awake body is empty, so attaching it runs no code.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BootSceneChecker : MonoBehaviour
{
	void Awake()
	{
	}
}
