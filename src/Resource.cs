/// <summary>
/// Gold and cash: the player's wallet or a price.
/// </summary>
public class Resource {
	public int gold;
	public int cash;

	public Resource() {
	}

	public Resource(int gold, int cash) {
		this.gold = gold;
		this.cash = cash;
	}

	// True when this wallet covers the price in both gold and cash.
	public bool isEnough(Resource price) {
		return gold >= price.gold && cash >= price.cash;
	}

	public static Resource operator -(Resource a, Resource b) {
		return new Resource(a.gold - b.gold, a.cash - b.cash);
	}
}
