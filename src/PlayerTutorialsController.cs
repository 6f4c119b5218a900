/*
 * Shows or hides the assigned chrisTutorial object by switching its active state.
 */
using UnityEngine;

public class PlayerTutorialsController : MonoBehaviour
{
	public GameObject chrisTutorial;

	public void ShowChris()
	{
		chrisTutorial.SetActive(true);
	}

	public void OnCloseChris()
	{
		chrisTutorial.SetActive(false);
	}
}
