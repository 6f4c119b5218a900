using UnityEngine;

/// <summary>
/// Left-hand aim: the left and right control groups trade places; off, each is back at its own.
/// </summary>
public class LeftRightUIController : MonoBehaviour
{
	public Transform leftUI;
	public Transform rightUI;
	float leftX;
	float rightX;

	void Start()
	{
		leftX = leftUI.localPosition.x;
		rightX = rightUI.localPosition.x;
		OnUpdateDate();
	}

	public void OnUpdateDate()
	{
		bool swap = GameSetting.GetInstance().playerConfiguration.isLeftHandAim;
		setX(leftUI, swap ? rightX : leftX);
		setX(rightUI, swap ? leftX : rightX);
	}

	static void setX(Transform t, float x)
	{
		t.localPosition = new Vector3(x, t.localPosition.y, t.localPosition.z);
	}
}
