// The start's scene: what the engine's editor holds for the game, built in code. The persistent
// scene (kept by KeepMeAlive), the arena scenes 1 to 3, the prefabs Prop and Hunter, and the
// typed lines that stand for touches.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Scene
{
	/// <summary>
	/// BuildGui sets this anew on every Build; the enter case of Do and all of Show reach widgets
	/// through it.
	/// </summary>
	public static GuiInteraction gui;
	/// <summary>
	/// This is the same TouchController as GameManager.topControl and ControlGame.ctrl, on the
	/// object named Joystick; the stick and zone lines drive only this one, never the one under
	/// Joystick FPS.
	/// </summary>
	public static TouchController controls;

	// Which panel holds a widget, by the abbreviation in its name.
	static readonly Dictionary<string, string> panelOf = new Dictionary<string, string> {
		{ "MM", "panelMainMenu" }, { "SM", "panelSettingsMenu" }, { "CtM", "panelCreditMenu" },
		{ "CM", "panelConnectionMenu" }, { "MUM", "panelMultiplayerMenu" }, { "CGR", "panelCustomGame" },
		{ "CGM", "panelCreateGame" }, { "GS", "panelGamemodeSelectionMenu" }, { "MS", "panelMapSelectionMenu" },
		{ "RM", "panelPlayerReady" }, { "LP", "panelPlayerReady" }, { "chatRoom", "panelPlayerReady" },
		{ "IGM", "panelIGMenu" }, { "chat", "panelIGMenu" }, { "PM", "panelPauseMenu" },
		{ "sliderSensitivity", "panelPauseMenu" }, { "texMapIcon", "panelMapSelectionMenu" },
		{ "LoadingInit", "panelLoading" }, { "LoadingLevel", "panelLoadingLevel" } };

	/// <summary>
	/// Host, LoopbackService and the saved prefs are reset first, then the three arena builders and
	/// the two prefabs are registered, all before any object exists; only then is the root made,
	/// and every object below is its child. Scene numbers are the map index plus one: map 0 (City)
	/// loads scene 1 and map 2 (Village) loads scene 3, in the order of LevelManager.listLevel and
	/// the map icons.
	/// </summary>
	public static void Build()
	{
		Host.Reset();
		LoopbackService.Reset();
		PlayerPrefs.Reload();
		// Only scene 1 gets the Decors group. Each obstacle sits 10 up and 10 toward negative z
		// from that map's prop spawn in Team: Barn at (237, 10, 95) against the spawn at (237, 0,
		// 105).
		Host.RegisterScene(1, () => { Decors(); Obstacle("Wall", new Vector3(0, 10, -5)); });
		Host.RegisterScene(2, () => Obstacle("Barn", new Vector3(237, 10, 95)));
		Host.RegisterScene(3, () => Obstacle("House", new Vector3(212, 10, 226)));
		// The prefabs are passed as methods, not objects, and their names must match the strings
		// Team.SpawnPlayer gives PhotonNetwork.Instantiate.
		LoopbackService.RegisterPrefab("Prop", Prop);
		LoopbackService.RegisterPrefab("Hunter", Hunter);

		GameObject root = new GameObject("Scene");
		root.AddComponent<KeepMeAlive>();
		Camera cam = Child(root, "Main Camera").AddComponent<Camera>();
		// The camera starts 20 up and 20 back, pitched 45 degrees down about x; it is the only
		// Camera here, so Camera.main finds it while it is active.
		cam.transform.position = new Vector3(0, 20, -20);
		cam.transform.rotation = Quaternion.Euler(45, 0, 0);
		BuildGui(Child(root, "GUI"));

		// Banner and interstitial share the Ads object, and Show looks the banner up by the name
		// Ads, so this child must keep that name.
		AdvertissementManager ads = Child(root, "Ads").AddComponent<AdvertissementManager>();
		ads.admobBanner = ads.gameObject.AddComponent<AdmobVNTIS>();
		ads.admobInterstitial = ads.gameObject.AddComponent<AdmobVNTIS_Interstitial>();
		GameManager gm = Child(root, "GameManager").AddComponent<GameManager>();
		gm.gameJoystick = Child(root, "Joystick");
		gm.gameJoystick2 = Child(root, "Joystick FPS");
		// The chained assignment puts one TouchController in both controls and topControl, and
		// ControlGame gets the same one below.
		gm.topControl = controls = gm.gameJoystick.AddComponent<TouchController>();
		gm.fpsControl = gm.gameJoystick2.AddComponent<TouchController>();
		gm.adManager = ads;
		gm.psE = Child(root, "Explosion").AddComponent<ParticleSystem>();

		Child(root, "MatchRandom").AddComponent<MatchRandom>();
		NetworkRPC rpc = Child(root, "NetworkRPC").AddComponent<NetworkRPC>();
		rpc.myPV = rpc.gameObject.AddComponent<PhotonView>();
		for (int i = 0; i < rpc.sna.Length; i++) rpc.sna[i] = rpc.resetIDNull;
		// Level names are in map order, which is also the order of the map icons in BuildGui and
		// of the scene numbers registered above.
		Child(root, "LevelManager").AddComponent<LevelManager>().listLevel.AddRange(new[] { "City", "Farm", "Village" });
		Child(root, "Team").AddComponent<Team>();
		ControlGame control = Child(root, "ControlGame").AddComponent<ControlGame>();
		control.ctrl = gm.topControl;
		control.cam = cam;
		Child(root, "CamSpect").AddComponent<CamSpect>().cam = cam;
		CamShowWeapon weapon = Child(root, "CamShowWeapon").AddComponent<CamShowWeapon>();
		// The weapon view hangs under the camera and starts hidden; Show reports its activeSelf
		// only in first-person view.
		weapon.weapon = Child(cam.gameObject, "Weapon view");
		weapon.weapon.SetActive(false);
		weapon.partE1 = Child(weapon.weapon, "Muzzle flash").AddComponent<ParticleSystem>();
		weapon.partE2 = Child(weapon.weapon, "Muzzle smoke").AddComponent<ParticleSystem>();
		Child(root, "CheckObstruction").AddComponent<CheckObstruction>();
		Child(root, "MobileDetection").AddComponent<MobileDetection>();
		LocalizationFontMap fonts = Child(root, "LocalizationFontMap").AddComponent<LocalizationFontMap>();
		fonts.english = Child(fonts.gameObject, "English font").AddComponent<UIFont>();
		fonts.russian = Child(fonts.gameObject, "Russian font").AddComponent<UIFont>();
	}

	/// <summary>
	/// The GameObject constructor registers the object in Host.objects, and only then is it
	/// parented; it starts active, so it shows as soon as its parent does.
	/// </summary>
	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// T needs a public parameterless constructor because GameObject.AddComponent builds it with
	/// new T().
	/// </summary>
	static T Add<T>(GameObject parent, string name) where T : Component, new()
	{
		return Child(parent, name).AddComponent<T>();
	}

	// Every panel, button, input, toggle, slider and label that GuiInteraction names, filled by reflection.
	static void BuildGui(GameObject guiGo)
	{
		// The component is added while guiGo is active, so AddComponent hands it to Host.Awake at
		// once, before the reflection below has set any of its fields.
		gui = guiGo.AddComponent<GuiInteraction>();
		Dictionary<string, GameObject> panels = new Dictionary<string, GameObject>();
		// In the first pass, each public field whose name starts with panel gets a child of GUI
		// with that name. All panels must exist before the second pass, which parents widgets
		// under them.
		FieldInfo[] fields = typeof(GuiInteraction).GetFields(BindingFlags.Public | BindingFlags.Instance);
		foreach (FieldInfo f in fields)
			if (f.Name.StartsWith("panel"))
			{
				panels[f.Name] = Child(guiGo, f.Name);
				// Only panelLoading starts shown.
				panels[f.Name].SetActive(f.Name == "panelLoading");
				f.SetValue(gui, panels[f.Name]);
			}
		foreach (FieldInfo f in fields)
		{
			// Because && binds tighter than ||, a field is skipped if it is a panel, or if its
			// type is neither GameObject nor a Component subclass (lists, numbers, strings).
			if (f.Name.StartsWith("panel") || f.FieldType != typeof(GameObject) && !f.FieldType.IsSubclassOf(typeof(Component))) continue;
			// This is the part used for matching. After the first underscore, b_MM_Multiplayer
			// gives MM_Multiplayer; with no underscore the word label is removed, so
			// labelCMConnection gives CMConnection, while texMapIcon stays as it is.
			string rest = f.Name.Contains("_") ? f.Name.Substring(f.Name.IndexOf('_') + 1) : f.Name.Replace("label", "");
			string key = "";
			// The longest matching prefix wins: chatRoom starts with both chat and chatRoom, so it
			// goes to panelPlayerReady, while chat goes to panelIGMenu.
			foreach (string k in panelOf.Keys)
				if (rest.StartsWith(k) && k.Length > key.Length) key = k;
			// With no matching prefix the widget hangs straight under GUI, outside every panel, as
			// texTarget does.
			GameObject go = Child(key == "" ? guiGo : panels[panelOf[key]], f.Name);
			// The field type is known only at run time, so the generic AddComponent is closed over
			// it by reflection; a GameObject field gets the bare child instead.
			f.SetValue(gui, f.FieldType == typeof(GameObject) ? go
				: typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(f.FieldType).Invoke(go, null));
		}
		// These links are made only after both loops because GetFields gives no fixed order, so a
		// label may be created after its input.
		gui.in_IGM_Chat.label = gui.in_IGM_ChatLabel;
		gui.in_LP_RoomChat.label = gui.in_LP_RoomChatLabel;
		gui.texTarget.SetActive(false);
		gui.labelIGMLastRound.text = "Last round";
		gui.labelIGMLastPlayerConnected.text = "You are the last player in the room";
		// The texts are set while the labels are disabled, and Show prints only enabled labels
		// with non-empty text, so these stay out of its output until something enables them.
		gui.labelIGMWinMessage.enabled = gui.labelIGMLastRound.enabled = gui.labelIGMLastPlayerConnected.enabled = false;
		gui.labelGSMode.text = "Normal";
		gui.labelMSMapName.text = "Map name : City";
		// There are six slots, one per player of a six-player room: the ready rows start hidden,
		// and the stats rows start active under panelIGMStats.
		for (int i = 0; i < 6; i++)
		{
			GameObject row = Child(gui.panelPlayerReady, "ready" + i);
			row.SetActive(false);
			gui.listPlayerReadyInfo.Add(new PlayerReadyInfo { playerInfoGroupGO = row, playerLabelUsername = Add<UILabel>(row, "ready" + i + " name"), playerReadySprite = Add<UISprite>(row, "ready" + i + " state") });
			GameObject stats = Child(gui.panelIGMStats, "stats" + i);
			gui.listPlayerStats.Add(new PlayerStats { username = Add<UILabel>(stats, "stats" + i + " name"), alive = Add<UILabel>(stats, "stats" + i + " alive"), kill = Add<UILabel>(stats, "stats" + i + " kill"), death = Add<UILabel>(stats, "stats" + i + " death") });
		}
		// Five room rows make one page of the custom list.
		for (int i = 0; i < 5; i++)
		{
			GameObject row = Child(gui.panelCustomGame, "room" + i);
			row.SetActive(false);
			// Each row also takes a join button: row 0 gets b_CGR_JoinCustonRoom1 and row 4 gets
			// b_CGR_JoinCustonRoom5. Hiding a row therefore hides its button, and click then
			// answers that it is not shown. The field name must be spelled exactly as here, or
			// GetField returns null.
			gui.listCustomRoomInfo.Add(new CustomRoomInfo { roomInfoGroupGo = row, roomLabelName = Add<UILabel>(row, "room" + i + " name"), roomLabelAmountPlayer = Add<UILabel>(row, "room" + i + " players") });
			((GameObject)typeof(GuiInteraction).GetField("b_CGR_JoinCustonRoom" + (i + 1)).GetValue(gui)).transform.parent = row.transform;
		}
		// There is one icon per map in listLevel order, and texMapIcon starts on City, index 0.
		foreach (string map in new[] { "City", "Farm", "Village" })
			gui.listTextureIconMap.Add(new Texture { name = map + " icon" });
		gui.texMapIcon.mainTexture = gui.listTextureIconMap[0];
		// The description index follows the game mode: 0 is Normal and 1 is Shrubbery, which
		// starts hidden.
		gui.listDescriptionMode.Add(Child(gui.panelGamemodeSelectionMenu, "Normal description"));
		gui.listDescriptionMode.Add(Child(gui.panelGamemodeSelectionMenu, "Shrubbery description"));
		gui.listDescriptionMode[1].SetActive(false);
		// These two are not GuiInteraction fields; the enter case of Do finds them by their names.
		Add<UISlider>(gui.panelSettingsMenu, "sliderDistanceView");
		Add<UIInput>(gui.panelSettingsMenu, "inputLanguage");
	}

	/// <summary>
	/// Decors is built for scene 1 without a parent, and its four children are hidden before
	/// LoadDecorsProgressely is added.
	/// </summary>
	static void Decors()
	{
		GameObject decors = new GameObject("Decors");
		foreach (string name in new[] { "Road", "Houses", "Trees", "Cars" })
			Child(decors, name).SetActive(false);
		decors.AddComponent<LoadDecorsProgressely>();
	}

	/// <summary>
	/// Each arena obstacle gets a collider of radius 4, a renderer with a material named after it,
	/// and an ObstacleView holding a second material named Transparent.
	/// </summary>
	static void Obstacle(string name, Vector3 position)
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		go.AddComponent<Collider>().radius = 4;
		go.AddComponent<Renderer>().material = new Material(name + " material");
		go.AddComponent<ObstacleView>().transparentM = new Material("Transparent");
	}

	/// <summary>
	/// These are the parts both prefabs share, wired both ways: AnimSoundNetwork gets the view and
	/// the MovementNetwork, which holds it back as myASN. The view is returned through out so that
	/// callers can wire it further.
	/// </summary>
	static MovementNetwork Player(string name, out PhotonView pv)
	{
		GameObject go = new GameObject(name);
		pv = go.AddComponent<PhotonView>();
		go.AddComponent<Collider>();
		MovementNetwork mn = go.AddComponent<MovementNetwork>();
		mn.myASN = go.AddComponent<AnimSoundNetwork>();
		mn.myASN.myPV = pv;
		mn.myASN.myMN = mn;
		go.AddComponent<ControlPlayer>();
		return mn;
	}

	static GameObject Prop()
	{
		PhotonView pv;
		MovementNetwork mn = Player("Prop", out pv);
		mn.hp = mn.gameObject.AddComponent<HealthP>();
		mn.morph = mn.gameObject.AddComponent<Morph>();
		// Of the three shapes, only Barrel starts shown.
		mn.morph.models = new[] { Child(mn.gameObject, "Barrel"), Child(mn.gameObject, "Crate"), Child(mn.gameObject, "Bush") };
		mn.morph.models[1].SetActive(false);
		mn.morph.models[2].SetActive(false);
		// ExplodeMe gets the same MovementNetwork, HealthP and view that the prop already holds.
		mn.explode = mn.gameObject.AddComponent<ExplodeMe>();
		mn.explode.myMN = mn;
		mn.explode.hP = mn.hp;
		mn.explode.myPV = pv;
		mn.myASN.animator = mn.gameObject.AddComponent<Animator>();
		return mn.gameObject;
	}

	static GameObject Hunter()
	{
		PhotonView pv;
		MovementNetwork mn = Player("Hunter", out pv);
		// Hunters fill the h field with Health, while props fill hp with HealthP. The hunter
		// animates through a clip-named Animation, flagged by oldanim, instead of an Animator.
		mn.h = mn.gameObject.AddComponent<Health>();
		mn.myASN.oldanim = true;
		mn.myASN.animation = mn.gameObject.AddComponent<Animation>();
		mn.myASN.anim_idle = "idle";
		mn.myASN.anim_walk = "walk";
		mn.myASN.anim_run = "run";
		mn.myASN.anim_Fire = "fire";
		mn.myASN.w = mn.gameObject.AddComponent<Weapon>();
		mn.myASN.w.muzzle = Add<ParticleSystem>(mn.gameObject, "Muzzle");
		return mn.gameObject;
	}

	/// <summary>
	/// Returns the last active object with the name or, when none is active, the first one in
	/// Host.Objects; with two Hunters, an active one always beats a hidden one.
	/// </summary>
	public static GameObject Find(string name)
	{
		GameObject found = null;
		foreach (GameObject go in Host.Objects)
			if (go.name == name && (found == null || go.activeInHierarchy)) found = go;
		return found;
	}

	// One typed line; returns what it prints. Time passes only with wait (and a zone's tap).
	public static string Do(string line)
	{
		// A line splits into at most three words, and the third keeps the rest of the line: stick
		// 0 0.5 -1 gives 0.5 -1 as w[2], and a type line keeps the spaces in its text.
		string[] w = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return "";
		GameObject go = w.Length > 1 ? Find(w[1]) : null;
		switch (w[0])
		{
			case "wait":
				// Invariant culture makes 0.1 parse as a tenth in any locale; wait with no number
				// throws on w[1].
				Host.Run(float.Parse(w[1], CultureInfo.InvariantCulture));
				return "";
			case "show":
				return Show();
			case "pause":
			case "resume":
				// The flag is true for pause and false for resume.
				Host.SendMessageToAll("OnApplicationPause", w[0] == "pause");
				break;
			case "stick":
			case "zone":
				// Nothing is pressed while the Joystick object is hidden.
				if (!controls.gameObject.activeInHierarchy) return "the touch controls are not shown";
				int id = int.Parse(w[1]);
				// A zone tap is a press, one Host.Frame, then a release, so the press is seen for
				// exactly one frame.
				if (w[0] == "zone")
				{
					controls.GetZone(id).Press(true);
					Host.Frame();
					controls.GetZone(id).Press(false);
				}
				else if (w.Length > 2)
				{
					// x and y are the two halves of the third word, so a stick line without a y
					// fails on xy[1]; stick ID with no coordinates releases that stick.
					string[] xy = w[2].Split(' ');
					controls.GetStick(id).Press(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
				}
				else controls.GetStick(id).Release();
				break;
			case "click":
			case "press":
			case "release":
				// A hidden or unknown object is refused with a message and gets no event; with no
				// name given, the message says it.
				if (go == null || !go.activeInHierarchy) return (w.Length > 1 ? w[1] : "it") + " is not shown";
				if (w[0] == "click") UIEventListener.Get(go).onClick(go);
				else UIEventListener.Get(go).onPress(go, w[0] == "press");
				break;
			case "type":
				// UIInput is tried first, then UIToggle, then UISlider. The toggle takes true or
				// false through bool.Parse, and an object with none of the three fails on the
				// slider. The object does not need to be shown.
				if (go == null || w.Length < 3) return "type NAME TEXT";
				if (go.GetComponent<UIInput>() != null) go.GetComponent<UIInput>().value = w[2];
				else if (go.GetComponent<UIToggle>() != null) go.GetComponent<UIToggle>().value = bool.Parse(w[2]);
				else go.GetComponent<UISlider>().value = float.Parse(w[2], CultureInfo.InvariantCulture);
				break;
			case "enter":
				// Wired as the scene wires the chat inputs' submit and the slider's change.
				if (go == gui.in_IGM_Chat.gameObject) gui.SubmitMessageChat();
				else if (go == gui.in_LP_RoomChat.gameObject) gui.SubmitMessageRoomChat();
				else if (go == gui.sliderSensitivity.gameObject) gui.OnChangeSlider();
				else if (go != null && go.name == "sliderDistanceView")
				{
					// The value is applied first, then saved, using the same slider value.
					GameManager.instance.ModifyDistanceView(go.GetComponent<UISlider>().value);
					GameManager.instance.SaveCameraOption(go.GetComponent<UISlider>().value, true);
				}
				else if (go != null && go.name == "inputLanguage") LocalizationFontMap.instance.SetCurrentFont(go.GetComponent<UIInput>().value);
				else return "enter: in_IGM_Chat, in_LP_RoomChat, sliderSensitivity, sliderDistanceView or inputLanguage";
				break;
			default:
				// Any other first word, a misspelt one included, changes nothing and is echoed
				// back.
				return "unknown line: " + line;
		}
		return "";
	}

	// Active panels, label texts, ready colours, the map icon, chat lines, the player, camera, first-person view, font, banner.
	static string Show()
	{
		// Panels come first, in the order GetFields returns, then widgets in Host.Objects order.
		StringBuilder s = new StringBuilder("panels:");
		foreach (FieldInfo f in typeof(GuiInteraction).GetFields())
			if (f.Name.StartsWith("panel") && ((GameObject)f.GetValue(gui)).activeInHierarchy) s.Append(" " + f.Name);
		// Only objects active in the hierarchy are listed, so a widget inside a hidden panel is
		// left out even if it is active itself.
		foreach (GameObject go in Host.Objects)
		{
			if (!go.activeInHierarchy) continue;
			UILabel label = go.GetComponent<UILabel>();
			UISprite sprite = go.GetComponent<UISprite>();
			if (label != null && label.enabled && label.text != "") s.Append("\n  " + go.name + ": " + label.text);
			// Sprite colours print through Color.ToString, which names green and red.
			if (sprite != null) s.Append("\n  " + go.name + ": " + sprite.color);
			if (go.GetComponent<UITexture>() != null) s.Append("\n  " + go.name + ": " + go.GetComponent<UITexture>().mainTexture);
		}
		// A chat list prints its lines only while it is shown, each prefixed with the list's name.
		foreach (UITextList list in new[] { gui.chatRoom, gui.chat })
			if (list.gameObject.activeInHierarchy)
				foreach (string l in list.lines) s.Append("\n  " + list.name + "> " + l);
		if (ControlGame.instance != null && ControlGame.instance.player != null)
			s.Append("\nplayer: " + ControlGame.instance.player.transform.position + " state " + ControlGame.instance.player.GetComponent<MovementNetwork>().state);
		s.Append("\ncamera: " + Camera.main.transform.position);
		// << binds tighter than &, so the sky flag tests bit 14 of the camera's culling mask; this
		// line appears only in first-person view.
		if (GameManager.instance.FpsView)
			s.Append("\nfirst-person: weapon " + CamShowWeapon.instance.weapon.activeSelf + ", crosshair " + gui.texTarget.activeSelf + ", sky " + ((Camera.main.cullingMask & 1 << 14) != 0));
		if (LocalizationFontMap.instance.currentFont != null) s.Append("\nfont: " + LocalizationFontMap.instance.currentFont.name);
		// This depends on the Ads object from Build and the AdmobVNTIS on it.
		s.Append("\nbanner: " + (Find("Ads").GetComponent<AdmobVNTIS>().bannerShown ? "shown" : "hidden"));
		return s.ToString();
	}
}
