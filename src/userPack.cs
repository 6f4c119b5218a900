/*
 * Holds a player's inventory as PackItem records, each pairing an item id with a count and a
 * level.
 */
using UnityEngine;
using SimpleJSON;

public class UserPack {


	public PackItem[] pack ;


	public class PackItem {
		public string id;
		public int num;
		public int level;
		public PackItem() { 
		}

		public PackItem(string id, int num, int level) {
			this.id = id;
			this.num = num;
			this.level = level;
		}
	}

}
