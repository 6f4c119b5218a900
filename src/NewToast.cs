/*
 * SetText shows the text, then removes the toast after showTime seconds.
 */
using UnityEngine;

public class NewToast : MonoBehaviour
{
	public UILabel label;
	public float showTime = 2f;

	public void SetText(string str)
	{
		label.text = str;
		Destroy(gameObject, showTime);
	}
}
