/*
 * Only holds inspector references to a content label and a GameEntry.
 */
using UnityEngine;

public class SpecialOffController : MonoBehaviour
{
	public UILabel content;

	public GameEntry gameEntry;

	private void Start()
	{
	}

	private void Update()
	{
	}
}
