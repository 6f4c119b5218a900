using UnityEngine;

/// <summary>
/// Stat bar of the weapon dialog: the fill sprites are scaled like their background
/// (value * maxWidth + 11 wide), the next-level fill behind the current one.
/// </summary>
public class WeaponUIProgress : MonoBehaviour {

	public UISprite rateSprite;
	public UISprite nextLevelSprite;
	public float maxWidth = 137f;

	float _rate;
	float _nextLevelRate;

	public float rate {
		get { return _rate; }
		set {
			_rate = value;
			fill(rateSprite, value);
		}
	}

	public float nextLevelRate {
		get { return _nextLevelRate; }
		set {
			_nextLevelRate = value;
			fill(nextLevelSprite, value);
		}
	}

	// A zero value hides the fill.
	void fill(UISprite sprite, float value){
		sprite.gameObject.SetActive(value > 0);
		sprite.transform.localScale = new Vector3(value * maxWidth + 11, sprite.transform.localScale.y, 1);
	}
}
