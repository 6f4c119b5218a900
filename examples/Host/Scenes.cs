// The game's scenes as the host builds them: the objects, inspector references and prefabs of Unity's scene files.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	public const string Start = "Start";
	// The scenes the mission table plays (StaticMissionContent.json "scen").
	public static readonly string[] MissionScenes = { "mission" };

	// Scene data by script. An empty inspector field gets a child object named after it (with the field's
	// component); arrays and lists start empty. Tokens: "f+T" adds component T to f's object, "f*N" makes N,
	// "f!" starts hidden, "f^" is a prefab (outside the scene), "f-" stays empty, "f>g" goes under g's object,
	// "f=M" makes f a button sending M to the script, "=M" the script's own object, a bare "M" a new button M.
	static readonly Dictionary<string, string> spec = new Dictionary<string, string> {
		{ "StoryControl", "PopupTips! storyObj! loadingTipsObj! nextObj! StorySprite+Button startBtn=ClickStartBtn StorySprite=ClickStoryBtn SureToggle=ClickToggle ClickLoginBtn" },
		{ "GameEntry", "mapButton^+DebugMapButton killAllMapButton^+MapButton protectMapButton^+MapButton bossMapButton^+MapButton timeLimitMapButton^+MapButton"
			+ " missionInfoObject^+MissionInfoController specialOffObject^+SpecialOffPopupController dailyTaskObject^+DailyTaskViewController"
			+ " onlineRewardObject^+OnlineRewardsViewController failRecommendObject^+FailRecommendViewController luckOfMoneyGameObject^+LuckOfMoneyController"
			+ " endlessSniperMissionGameObject^+EndlessSniperMissionViewController newWeaponNotification! fromFirstLoadObject! clickMask! clickMask2! ratePopupObject!"
			+ " vungleGoldFlyObject+VungleGoldTopController+TweenPosition vungleGoldWord+UILabel topBarGoldObject+TweenScale dailyTaskBtn+TweenScale"
			+ " onlineRewardBtn+TweenRotation FreeCashBtn+BoxCollider CashSprite>FreeCashBtn CashCountdownLabel>FreeCashBtn specialOffBtn_1_sprite>specialOffBtn_1 gun3*2 gun4*2 gun13*2 chrisSigns*2"
			+ " spinnerBtn=OnSpinner bankBtn=OnPushToBankMap goldenBarBtn=OnPushToBank specialOffBtn=OnSpecialOff specialOffBtn_1=OnSpecialOff_1 dailyTaskBtn=OnDailyTasks"
			+ " onlineRewardBtn=OnOnlineRewards toVideoBtn=OnToVideoGun FreeCashBtn=onBee chrisObject=OnPushToChris vungleButton=OnShowVungle vungleGold=OnClickVungleGold"
			+ " OnEndlessSniper OnEquipManager OnWeaponManager OnTools OnSlot OnCasinoTable OnShop OnProfile OnTest OnDebug OnDebugReset"
			+ " OnShowTutorials0MissionInfo OnShowTutorials1MissionInfo OnStartTutorials0Story OnStartTutorials1Story" },
		{ "TopBarLogic", "loadingObject! freeGoldBtn=OnFreeGold" },
		{ "AdMangager", "toast^+NewToast _Loading^" },
		{ "NewWeaponNotification", "OnClose" },
		{ "MissionInfoController", "OnPlay OnClose" },
		{ "SpecialOffPopupController", "OnBuy OnClose" },
		{ "DailyTaskViewController", "OnCollect OnClose" },
		{ "OnlineRewardsViewController", "OnCollect OnClose" },
		{ "LuckOfMoneyController", "OnBank OnClose" },
		{ "FailRecommendViewController", "OnBuy OnClose" },
		{ "EndlessSniperMissionViewController", "OnClose" },
		{ "PlayerTutorialsController", "chrisTutorial! OnCloseChris" },
		{ "SnipUIManager", "pauseUI^+SnipUIPauseManager flyGoldOriginal^+FlyingGoldController warningObject^ hideUIs*4 itemSlots*3 newZombieTypeController!"
			+ " killNumLabel>killNumObject missionTimeLabel>missionTimeObject successSignObject! failedSignObject! luckOfAmmoNotify! zombieAttractHelper! grenadeBtnObject=throwNormalGrenade switchBtn=OnSwipWeapon"
			+ " OnStartFire OnStopFire OnReload OnAim OnBuyAmmo OnPause" },
		{ "NewNoItemInGame", "shortageObject! OnBuy OnClose" },
		{ "NewZombieTypeController", "OnClose" },
		{ "SnipUIItemSlot", "=OnItemClick" },
		{ "SnipUIItemCell", "=OnItemClick" },
		{ "SnipUIPauseManager", "OnClose OnExit" },
		{ "SnipUISwitcher", "eventListener-" },
		{ "SlotController", "spinItem^+UISprite OnSpinLeft OnSpinMid OnSpinRight OnBack" },
		{ "WeaponManagerLogic", "weaponBuyConfirmObject!+WeaponBuyConfirmLogic luckOfMoneyObject!+LuckOfMoneyController buyButton=OnBuy equipButton=OnEquip OnPrev OnNext" },
		{ "WeaponBuyConfirmLogic", "videoBuyButton+BoxCollider CashSprite>videoBuyButton CashSprite02>videoBuyButton CashCountdownLabel>videoBuyButton FreeCashBtn-"
			+ " buyButton=OnConfirm videoBuyButton=OnVideoUnlock videoUpgradeButton=OnUpgrade OnClose" },
		{ "UnlockItemConfirm", "videoButton=OnConfirmFreeVideo OnConfirm OnClose" },
		{ "UIWeaponStarController", "stars*5" },
		{ "WeaponDetialLogic", "=OnBack" },
	};

	static readonly List<GameObject> roots = new List<GameObject>();
	static readonly List<Component> built = new List<Component>();
	static readonly HashSet<Component> wired = new HashSet<Component>();
	static GameObject prefabs;
	// The scene objects that start hidden (the screen lists them when shown).
	public static readonly List<GameObject> Hidden = new List<GameObject>();

	public static void Register()
	{
		EngineHost.RegisterScene(Start, () => Build(BuildStart));
		EngineHost.RegisterScene("GamePanel", () => Build(BuildGamePanel));
		foreach (string s in MissionScenes)
			EngineHost.RegisterScene(s, () => Build(BuildMission));
		EngineHost.RegisterScene("slot", () => Build(BuildSlot));
		EngineHost.RegisterScene("weapon", () => Build(BuildWeapon));
		EngineHost.RegisterScene("Spinner", () => Build(BuildSpinner));
	}

	// The scene is built hidden and wired, then shown, so Awake and OnEnable find their references set.
	static void Build(Action build)
	{
		roots.Clear();
		built.Clear();
		wired.Clear();
		Hidden.Clear();
		prefabs = Obj("(prefabs)", null);
		build();
		for (int i = 0; i < built.Count; i++)
			Wire(built[i], 0);
		foreach (GameObject go in roots)
			go.SetActive(go != prefabs);
	}

	// A new object under parent (a scene root when parent is null) with the given components.
	static GameObject Obj(string name, Transform parent, params Type[] types)
	{
		GameObject go = new GameObject(name);
		if (parent == null)
		{
			go.SetActive(false);
			roots.Add(go);
		}
		else
			go.transform.parent = parent;
		foreach (Type t in types)
			built.Add(Comp(go, t));
		return go;
	}

	static Component Comp(GameObject go, Type t)
	{
		return (Component)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(t).Invoke(go, null);
	}

	static T Add<T>(string name, Transform parent) where T : Component
	{
		return Obj(name, parent, typeof(T)).GetComponent<T>();
	}

	static void Hide(GameObject go)
	{
		go.SetActive(false);
		Hidden.Add(go);
	}

	static Transform UI()
	{
		return Obj("Camera", Obj("UI Root", null, typeof(UIRoot)).transform, typeof(Camera), typeof(UICamera)).transform;
	}

	static void Send(GameObject go, GameObject target, string method)
	{
		UIButtonMessage b = go.AddComponent<UIButtonMessage>();
		b.target = target;
		b.functionName = method;
	}

	static Type Find(string n)
	{
		return typeof(GameEntry).Assembly.GetType(n) ?? typeof(GameObject).Assembly.GetType(n) ?? typeof(GameObject).Assembly.GetType("UnityEngine." + n) ?? typeof(Button).Assembly.GetType("UnityEngine.UI." + n);
	}

	static bool Empty(object v)
	{
		return v == null || v is UnityEngine.Object && (UnityEngine.Object)v == null;
	}

	// Fills the empty inspector fields of a script (see spec); scripts made on the way are wired too.
	static void Wire(Component c, int depth)
	{
		if (c.GetType().Assembly != typeof(GameEntry).Assembly || !wired.Add(c))
			return;
		string s;
		spec.TryGetValue(c.GetType().Name, out s);
		string[] tokens = (s ?? "").Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (f.IsDefined(typeof(HideInInspector), true) || !Empty(f.GetValue(c)))
				continue;
			string tok = Array.Find(tokens, t => t.Split('+', '*', '!', '^', '-', '>')[0] == f.Name && !t.Contains("=")) ?? f.Name;
			Type ft = f.FieldType, et = ft.GetElementType();
			if (tok.EndsWith("-"))
				continue;
			if (ft.IsArray)
			{
				Array a = Array.CreateInstance(et, tok.Contains("*") ? tok[tok.IndexOf('*') + 1] - '0' : 0);
				for (int i = 0; i < a.Length; i++)
					a.SetValue(Part(et, f.Name + i, tok, c, depth), i);
				f.SetValue(c, a);
			}
			else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
				f.SetValue(c, Activator.CreateInstance(ft));
			else if (ft == typeof(AudioClip))
				f.SetValue(c, Blank<AudioClip>(f.Name));
			else if (ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract)
				f.SetValue(c, Part(ft, f.Name, tok, c, depth));
		}
		foreach (string t in tokens)
		{
			int e = t.IndexOf('=');
			if (e < 0 && t.IndexOfAny("+*!^->".ToCharArray()) < 0)
				Send(Obj(t, c.transform), c.gameObject, t);
			if (e < 0)
				continue;
			object v = e == 0 ? c : c.GetType().GetField(t.Substring(0, e)).GetValue(c);
			GameObject go = v as GameObject ?? ((Component)v).gameObject;
			if (go.GetComponent<UIButtonMessage>() == null)
				Send(go, c.gameObject, t.Substring(e + 1));
		}
	}

	// A field's value: the scene's script of that type, or a new object named after the field.
	static object Part(Type ft, string name, string tok, Component owner, int depth)
	{
		if (ft.Assembly == typeof(GameEntry).Assembly || ft == typeof(UIRoot))
			foreach (Component b in built)
				if (ft.IsInstanceOfType(b))
					return b;
		Transform parent = owner.transform;
		if (tok.Contains(">"))
		{
			object p = owner.GetType().GetField(tok.Split('>')[1]).GetValue(owner);
			parent = p is GameObject ? ((GameObject)p).transform : ((Component)p).transform;
		}
		GameObject go = Obj(name, tok.Contains("^") ? prefabs.transform : parent);
		if (tok.Contains("!"))
			Hide(go);
		List<Type> types = new List<Type>();
		if (ft != typeof(GameObject) && ft != typeof(Transform))
			types.Add(ft);
		string[] plus = tok.Split('+');
		for (int i = 1; i < plus.Length; i++)
			types.Add(Find(plus[i]));
		object made = ft == typeof(GameObject) ? (object)go : go.transform;
		foreach (Type t in types)
		{
			Component c = Comp(go, t);
			made = t == ft ? c : made;
			if (depth < 4)
				Wire(c, depth + 1);
		}
		return made;
	}

	static T Blank<T>(string name) where T : UnityEngine.Object, new()
	{
		T a = new T();
		a.name = name;
		return a;
	}

	// The first scene: SDK start, login with its consent toggle, story slides, loading bar.
	static void BuildStart()
	{
		StoryControl story = Add<StoryControl>("StoryControl", Obj("Canvas", null).transform);
		story.StorySprites = new List<Sprite>();
		for (int i = 0; i < 6; i++)
			story.StorySprites.Add(Blank<Sprite>("story_" + i));
		story.loadingTips = new List<string> { "Loading" };
		story.loadProcessList = new List<RandomLoad> { new RandomLoad { duration = 1, addProcess = 1, tips = "res" } };
		story.delayTimeList = new List<RandomLoad> { new RandomLoad { duration = 0.5f } };
	}

	// The map: GameEntry on "PanelLogic", the top bar, the tutorials, the ad and payment objects.
	static void BuildGamePanel()
	{
		Transform cam = UI();
		Obj("TopBar", cam, typeof(TopBarLogic));
		GameEntry ge = Add<GameEntry>("PanelLogic", cam);
		ge.debugMissionGameObject = Obj("debugMissionGameObject", ge.transform);
		Hide(ge.debugMissionGameObject);
		UIGrid grid = Add<UIGrid>("debugMapButtonPanel", ge.debugMissionGameObject.transform);
		grid.maxPerLine = 10;
		grid.cellWidth = 60;
		grid.cellHeight = 30;
		ge.debugMapButtonPanel = grid.transform;
		ge.vungleGoldNum = 10;
		Wire(ge, 0);
		Add<UILabel>("videotimes", ge.toVideoBtn.transform);
		// The side buttons sit at the map's edges; new mission buttons keep 150 away from them.
		Place(ge.spinnerBtn, -450, 250);
		Place(ge.bankBtn, 450, 250);
		Place(ge.tvBtn, -450, -250);
		Place(ge.goldenBarBtn, 450, -250);
		Place(ge.chrisObject, 0, 280);
		Place(ge.endlessSniperMissionGameObject, 0, -280);
		// The daily-task button pulses and the online-reward button rocks while on; the gold pops only when told.
		TweenScale pulse = ge.dailyTaskBtn.GetComponent<TweenScale>();
		pulse.style = UITweener.Style.PingPong;
		pulse.to = new Vector3(1.2f, 1.2f, 1);
		TweenRotation rock = ge.onlineRewardBtn.GetComponent<TweenRotation>();
		rock.style = UITweener.Style.PingPong;
		rock.from = new Vector3(0, 0, -15);
		rock.to = new Vector3(0, 0, 15);
		ge.topBarGoldObject.GetComponent<TweenScale>().enabled = false;
		Obj("PlayerTutorials", cam, typeof(PlayerTutorialsController));
		KeepAdMangager();
		Obj("SomeCallBacks", null, typeof(SomeCallBacks));
		// The SDK's answer objects outlive their scene (DontDestroyOnLoad), so they are made once.
		if (AdVedioCallBack.Instance == null)
			Obj("AdVedioCallBack", null, typeof(AdVedioCallBack));
		if (AdPayCallback.Instance == null)
			Obj("AdPayCallback", null, typeof(AdPayCallback));
	}

	static void Place(GameObject go, float x, float y)
	{
		go.transform.localPosition = new Vector3(x, y, 0);
	}

	// A mission: HUD, story, the player with its camera, the look-at target, a view point event.
	static void BuildMission()
	{
		Transform cam = UI();
		SnipUIManager ui = Obj("SnipUIManager", cam, typeof(SnipUIManager), typeof(HurtFadeController), typeof(LeftRightUIController)).GetComponent<SnipUIManager>();
		ui.hurtFadeController = ui.GetComponent<HurtFadeController>();
		Obj("StoryController", cam, typeof(StoryController));
		GameObject player = Obj("!!!FPS Player Main", null, typeof(PlayerPropsManager));
		ui.itemMessageReciever = player;
		Transform target = Obj("LookAtTarget", null).transform;
		target.position = new Vector3(0, 0, 20);
		SmoothMouseLook look = Add<SmoothMouseLook>("Main Camera", player.transform);
		look.gameObject.AddComponent<Camera>().tag = "MainCamera";
		look.lookAtTarget = target;
		look.useLookAtTarget = true;
		look.ignoreCamera = cam.GetComponent<Camera>();
		Wire(ui, 0);
		ui.grenadeNumLabel.transform.parent = ui.grenadeBtnObject.transform;
		// The control groups at the screen's sides, swapped for left-hand aim.
		LeftRightUIController lr = ui.GetComponent<LeftRightUIController>();
		Wire(lr, 0);
		Place(lr.leftUI.gameObject, -400, -250);
		Place(lr.rightUI.gameObject, 400, -250);
		Obj("PauseSprite", ui.hideUIs[3].transform, typeof(UISprite));
		Add<SnipUIAmmoShake>("AmmoShake", ui.transform).widget = ui.ammoLabel;
		Add<SnipUIItemCell>("ItemCell", ui.transform).item = GameSetting.GetInstance().weaponConfiguration.healthRecover;
		Obj("SnipScreenMask", cam, typeof(SnipScreenMask));
		// The out-of-item prompt that SnipUIManager loads from Resources.
		GameObject no = Obj("NoItemInGameUI", prefabs.transform, typeof(NewNoItemInGame));
		Wire(no.GetComponent<NewNoItemInGame>(), 0);
		EngineHost.RegisterPrefab("prefabs/NoItemInGameUI", no);
		SnipUIPauseManager pause = ui.pauseUI.GetComponent<SnipUIPauseManager>();
		Listen(pause.musicSwitcher, pause, "OnUpdateMusicState");
		Listen(pause.soundSwitcher, pause, "OnUpdateSoundState");
		Listen(pause.leftAimSwitcher, pause, "OnUpdateLeftHandAimState");
		pause.sensitivitySlider.eventReceiver = pause.gameObject;
		pause.sensitivitySlider.functionName = "OnUpdateSensitivity";
		ViewPointController vp = Obj("ViewPoint", null, typeof(ViewPointController), typeof(iTweenPath)).GetComponent<ViewPointController>();
		vp.startTime = 2;
		vp.endTime = 5;
		iTweenPath path = vp.GetComponent<iTweenPath>();
		path.pathName = "ViewPoint";
		path.nodes = new List<Vector3> { new Vector3(0, 0, 20), new Vector3(5, 2, 20), new Vector3(10, 0, 20) };
	}

	static void Listen(SnipUISwitcher s, Component listener, string method)
	{
		s.eventListener = listener.gameObject;
		s.eventFuncName = method;
	}

	static void BuildSlot()
	{
		SlotController slot = Add<SlotController>("SlotController", UI());
		slot.leftGrid = Reel("leftGrid", slot.transform, -200);
		slot.midGrid = Reel("midGrid", slot.transform, 0);
		slot.rightGrid = Reel("rightGrid", slot.transform, 200);
	}

	static UIGrid Reel(string name, Transform parent, float x)
	{
		UIGrid grid = Add<UIGrid>(name, parent);
		grid.transform.localPosition = new Vector3(x, 0, 0);
		grid.arrangement = UIGrid.Arrangement.Vertical;
		grid.cellHeight = 100;
		// The reel's rise each frame over the spin: a quick start, a steady run, a slow stop.
		grid.gameObject.AddComponent<SlotGrid>().speedCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.2f, 40), new Keyframe(0.7f, 40), new Keyframe(1, 0));
		return grid;
	}

	// The weapon screen, its dialogs, the slot unlock dialog, the weapon display parts.
	static void BuildWeapon()
	{
		Transform cam = UI();
		cam.gameObject.AddComponent<WeaponAssist>().tag = "MainCamera";
		WeaponManagerLogic wm = Add<WeaponManagerLogic>("WeaponManagerLogic", cam);
		UnlockItemConfirm unlock = Add<UnlockItemConfirm>("UnlockItemConfirm", cam);
		unlock.index = 1;
		unlock.slot = GameSetting.GetInstance().playerConfiguration.rightWeapon;
		unlock.updateObject = wm.gameObject;
		Obj("WeaponManagerBtn", cam, typeof(WeaponManagerBtn));
		Obj("Back", cam, typeof(WeaponDetialLogic));
		WeaponBoltRotationAndFire bolt = Add<WeaponBoltRotationAndFire>("WeaponBolt", cam);
		bolt.speed = 30;
		bolt.fireSpeed = 0.2f;
		Obj("rotationItem", bolt.transform).AddComponent<Animation>().AddClip(Blank<AnimationClip>("Fire"), "Fire");
		UILabel damage = Add<UILabel>("damageLabel", cam);
		damage.text = "0";
		damage.gameObject.AddComponent<WeaponDamageAnimation>();
		Add<WeaponBuffUp>("buffUp", cam).label = damage;
		Obj("flyingAmmo", cam, typeof(WeaponFlyingAmmoController));
		KeepAdMangager();
		// The free-gun cooldown greys the video-unlock button itself; the unlock dialog is shown with its price.
		Wire(wm, 0);
		WeaponBuyConfirmLogic confirm = wm.weaponBuyConfirmObject.GetComponent<WeaponBuyConfirmLogic>();
		confirm.FreeCashBtn = confirm.videoBuyButton;
		Wire(unlock, 0);
		unlock.updateData();
	}

	// Made once with its toast and loading templates and kept across scenes, like the SDK's answer
	// objects, so its cooldowns run on; the dialogs' video cooldown reads AdMangager.Instance.
	static void KeepAdMangager()
	{
		if (AdMangager.Instance != null)
			return;
		AdMangager ad = Add<AdMangager>("AdMangager", null);
		Wire(ad, 0);
		Transform templates = Obj("templates", ad.transform).transform;
		templates.gameObject.SetActive(false);
		ad.toast.transform.parent = templates;
		ad._Loading.transform.parent = templates;
		UnityEngine.Object.DontDestroyOnLoad(ad.gameObject);
	}

	static void BuildSpinner()
	{
		SpinnerBtnRotation spin = Add<SpinnerBtnRotation>("SpinnerBtn", UI());
		spin.acceleratedSpeed = -20;
		spin.maxSpeed = -720;
		spin.isUp = true;
	}
}
