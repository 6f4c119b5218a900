/// <summary>
/// The player's save (GameSetting keeps it in PlayerPrefs as JSON). A new one holds the starting state.
/// </summary>
public class PlayerConfiguration {
	// A saved map-button position.
	public class MissionInfo {
		public int index;
		public float x;
		public float y;
	}

	// An equip slot: the id it holds ("" for none), 1 when unlocked, and its unlock price.
	public class EquipSlot {
		public string itemId = "";
		public int unlockState;
		public Resource resource = new Resource();

		public EquipSlot() {
		}

		public EquipSlot(string itemId, int unlockState, Resource resource) {
			this.itemId = itemId;
			this.unlockState = unlockState;
			this.resource = resource;
		}
	}

	public int tutorialsState;
	public int chrisTutorialsState;
	public bool[] missionPrecess = new bool[100];   // 0 and 1 are the tutorials, 2 to 99 the story
	public MissionInfo[] missionInfoList = new MissionInfo[0];
	public int completeMissionsCount;
	public Resource resource = new Resource(20, 3000);
	public UserPack pack = new UserPack();

	// Weapon slots hold weapon ids; leftWeapon gives GameSetting.mainWeapon, rightWeapon secondWeapon.
	public EquipSlot leftWeapon = new EquipSlot("100001", 1, new Resource());
	public EquipSlot rightWeapon = new EquipSlot("", 0, new Resource(0, 2000));
	public EquipSlot grenade = new EquipSlot("1200001", 1, new Resource());
	public EquipSlot goldenClip = new EquipSlot("", 1, new Resource());
	public EquipSlot[] itemSlots = {
		new EquipSlot("800001", 1, new Resource()),
		new EquipSlot("", 0, new Resource(20, 0)),
		new EquipSlot("", 0, new Resource(40, 0))
	};
	public float oil;   // the chainsaw's fuel

	// Settings.
	public bool isMusicOn = true;
	public bool isSoundOn = true;
	public bool isLeftHandAim;
	public double sensitivity = 0.5;

	// Counters and marks.
	public bool isRMBPlayer;
	public bool shouldShowSwitchBtnHelper;
	public int freeSpinCount;
	public int lastBigAdLevel;
	public int luckOfAmmoNotifyShowedTimes;
	public int videoTimes;
	public string lastDay = "";
	public DailyTaskController.Task[] dailyTasks = new DailyTaskController.Task[0];

	public PlayerConfiguration() {
		pack.pack = new UserPack.PackItem[] {
			new UserPack.PackItem("100001", 60, 0),
			new UserPack.PackItem("800001", 3, 0),
			new UserPack.PackItem("900001", 1, 0),
			new UserPack.PackItem("1000001", 1, 0),
			new UserPack.PackItem("1100001", 1, 0),
			new UserPack.PackItem("1200001", 3, 0)
		};
	}

	// One level for every five finished missions, starting at 1.
	public int GetLevel() {
		return 1 + completeMissionsCount / 5;
	}
}
