/// <summary>
/// The mission table, indexed by mission index (Resources/StaticMissionContent.json).
/// </summary>
public class StaticMissionContent {
	public class Mission {
		public string type;       // boss, killAll, protect or timeLimit
		public int difficulty;    // 1 to 5
		public string scen;       // scene that plays it
	}

	public Mission[] missions;
}
