// Example host: does the engine's part for the game's scenes. It builds each scene in code, runs
// Awake, Start and Update, delivers touches, keys and button clicks, and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Shared by every static method here, so one process runs one game at a time; Start has to come
/// before Event, and Quit after the last event.
/// </summary>
public static class Host
{
	/// <summary>
	/// Root objects of the loaded scenes, in load order, with children hanging off their
	/// transforms. Make appends parentless objects here, Unload empties it, and Settle reads its
	/// count before a load to find the roots that load added.
	/// </summary>
	public static List<GameObject> scene = new List<GameObject>();
	/// <summary>
	/// Maps a button's word, which is also its object name and label text, to the object that must
	/// be active, the object that receives the message and the method to send. Button fills it and
	/// Unload clears it; a later button with the same word replaces the earlier entry.
	/// </summary>
	static Dictionary<string, (GameObject button, GameObject target, string method)> buttons = new();

	public static void Main(string[] args)
	{
		// With no arguments there is no scene name, and words[0] in Start would throw.
		if (args.Length == 0)
		{
			Console.WriteLine("usage: SCENE [Name=value...] [EVENT...]");
			return;
		}
		Start(args);
		// Quit runs OnDestroy on every behaviour left in the scene, inactive ones included.
		Quit();
	}

	// Sets the settings, starts the game on the scene and runs each event in turn.
	public static void Start(params string[] args)
	{
		// Arguments containing '=' are settings, split at the first '=' only. Each name is looked
		// up as a public field on ConstInstance, then Screen, then Application, and First throws
		// when none has it; "buildLocal=2" sets ConstInstance.buildLocal and "height=720" sets
		// Screen.height.
		foreach (var setting in args.Where(a => a.Contains('=')).Select(a => a.Split('=', 2)))
		{
			var field = new[] { typeof(ConstInstance), typeof(Screen), typeof(Application) }.Select(t => t.GetField(setting[0])).First(f => f != null);
			// Enum fields such as Application.platform take a member name through Enum.Parse
			// ("platform=WindowsEditor"); others go through Convert.ChangeType, so "useAdMob=true"
			// becomes a bool. Settings apply before the ConstInstance object exists, so its Awake
			// already reads the chosen persistentDataPath.
			field.SetValue(null, field.FieldType.IsEnum ? Enum.Parse(field.FieldType, setting[1]) : Convert.ChangeType(setting[1], field.FieldType));
		}
		// Built without Make, so it is no scene root: Unload never removes it, Show never prints
		// it, frames never update it, and it outlives every level change.
		var game = new GameObject("ConstInstance");
		var constInstance = game.AddComponent<ConstInstance>();
		constInstance.levelLoadFade = game.AddComponent<LevelLoadFade>();
		constInstance.audioSource = game.AddComponent<AudioSource>();
		constInstance.uiSounds = new[] { new AudioClip { name = "click" }, new AudioClip { name = "back" } };
		// Awake is called by hand for the same reason; it sets ConstInstance.instance and reads
		// the save before any scene code runs.
		constInstance.Awake();
		// Words without '=' are the scene name first, then the events in order.
		var words = args.Where(a => !a.Contains('=')).ToList();
		// Queued as a non-additive request, so Settle loads it the way LoadLevel would.
		Application.levelRequests.Add((words[0], false));
		Settle();
		for (int i = 1; i < words.Count; i++)
		{
			// "tab" and "item" take the next word as their number and i skips it, so "tab 2" is
			// one event; either one as the last word reads past the list and throws.
			Event(words[i] == "tab" || words[i] == "item" ? words[i] + " " + words[++i] : words[i]);
		}
	}

	// frame, touch, click and back run one frame; "item N" clicks display slot N of the shown tab;
	// any other word clicks that button.
	public static void Event(string word)
	{
		Console.WriteLine("> " + word);
		GunShopItem item = null;
		if (word == "frame" || word == "touch" || word == "click" || word == "back")
		{
			// The input that Input reports holds for this frame only: touch gives one touch, click
			// the Mouse0 key, back Escape, and frame nothing.
			Input.touchCount = word == "touch" ? 1 : 0;
			Input.keyDown = word == "click" ? KeyCode.Mouse0 : word == "back" ? KeyCode.Escape : KeyCode.None;
			// Behaviours(false) is a list of the active behaviours taken before any Update runs,
			// so objects added during the frame wait for the next one; the activeInHierarchy check
			// still skips behaviours that an earlier Update in this frame deactivated.
			foreach (var behaviour in Behaviours(false))
			{
				if (behaviour.gameObject.activeInHierarchy) Call(behaviour, "Update");
			}
			// Reset here so the Awake and Start calls in Settle and any later event see no input.
			Input.touchCount = 0;
			Input.keyDown = KeyCode.None;
		}
		else if (word.StartsWith("item ") && (item = Behaviours(false).OfType<GunShopItem>().FirstOrDefault(x => x.getGunShopIndex() == int.Parse(word.Substring(5)))))
		{
			// The first active GunShopItem whose shop index equals N gets the message; SendMessage
			// with no value picks the parameterless OnClick over OnClick(bool). A non-number after
			// "item" makes int.Parse throw.
			item.gameObject.SendMessage("OnClick");
		}
		else if (buttons.TryGetValue(word, out var b) && b.button.activeInHierarchy)
		{
			// A button counts only while it and all its parents are active; "help", for instance,
			// sends OnButtonHelp to MainMenuPage with the button object as argument.
			b.target.SendMessage(b.method, b.button);
		}
		else
		{
			Console.WriteLine("no " + word + " button on the screen");
		}
		// Every event ends with Settle, so levels requested during it load and the screen is
		// printed again.
		Settle();
	}

	public static void Quit()
	{
		Console.WriteLine("> quit");
		Unload();
	}

	/// <summary>
	/// Searches inactive objects too and returns the first match in scene order, or null when there
	/// is none.
	/// </summary>
	public static T Find<T>() => Behaviours(true).OfType<T>().FirstOrDefault();

	/// <summary>
	/// ToList fixes the set at call time, so loops over it are not disturbed when objects are
	/// added, moved or removed.
	/// </summary>
	static IEnumerable<MonoBehaviour> Behaviours(bool includeInactive) => scene.SelectMany(root => root.GetComponentsInChildren<MonoBehaviour>(includeInactive)).ToList();

	/// <summary>
	/// Only a public method of that name with no parameters is called; a behaviour without one is
	/// skipped.
	/// </summary>
	static void Call(MonoBehaviour behaviour, string method) => behaviour.GetType().GetMethod(method, Type.EmptyTypes)?.Invoke(behaviour, null);

	static void Unload()
	{
		// OnDestroy reaches inactive behaviours too.
		foreach (var behaviour in Behaviours(true)) Call(behaviour, "OnDestroy");
		scene.Clear();
		buttons.Clear();
	}

	// Loads the levels asked for, then prints what the screen shows.
	static void Settle()
	{
		// Requests are handled oldest first; a level's Awake or Start may request more, and the
		// loop runs until the queue is empty.
		while (Application.levelRequests.Count > 0)
		{
			var (name, additive) = Application.levelRequests[0];
			Application.levelRequests.RemoveAt(0);
			// A non-additive load unloads everything first, so first is 0. An additive one keeps
			// the old roots: after MainMenu, an additive MainMenuButton gets first = 1 and adds
			// MainMenuPage and HelpPage.
			if (!additive) Unload();
			int first = scene.Count;
			switch (name)
			{
				case "Logo": Logo(); break;
				// The MainMenu root is built before the right-hand side runs, so scene[first] is
				// that root, and the music object becomes its child.
				case "MainMenu": Make("MainMenu").AddComponent<LoadMainButtonScene>().musicScript = Make("Music", scene[first]).AddComponent<MusicObject>(); break;
				case "MainMenuButton": MainMenuButton(); break;
				case "GunShop": Shop(true); break;
				case "TryShop": Shop(false); break;
				// An unknown name still clears the old scene when the load is not additive.
				default: Console.WriteLine("[Host] " + name + " is not part of this program"); break;
			}
			// Every Awake of a load runs before any Start, so a Start can use whatever another
			// object's Awake set; inactive objects get both calls too.
			var added = scene.Skip(first).SelectMany(root => root.GetComponentsInChildren<MonoBehaviour>(true)).ToList();
			added.ForEach(b => Call(b, "Awake"));
			added.ForEach(b => Call(b, "Start"));
		}
		// The screen is printed once, after the queue is empty.
		foreach (var root in scene) Show(root);
	}

	static void Show(GameObject g)
	{
		// An inactive object hides its whole subtree.
		if (!g.activeSelf) return;
		// Only the direct parent goes into the path, so the help button prints as "|
		// MainMenuPage/help: help".
		string path = (g.transform.parent ? g.transform.parent.gameObject.name + "/" : "") + g.name + ": ";
		foreach (var c in g.components)
		{
			if (c is UILabel label) Console.WriteLine("| " + path + label.text);
			if (c is UISprite sprite) Console.WriteLine("| " + path + "sprite " + sprite.spriteName);
			if (c is UIDraggableCamera) Console.WriteLine("| " + path + "x " + c.transform.localPosition.x);
		}
		// A blank placeholder stands for a model.
		if (g.components.Count == 1 && g.transform.children.Count == 0) Console.WriteLine("| " + path + "model");
		foreach (var child in g.transform.children) Show(child.gameObject);
	}

	/// <summary>
	/// Only parentless objects become scene roots; active sets the object's own flag, and a
	/// parent's flag still applies.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		var g = new GameObject(name);
		g.SetActive(active);
		if (parent) g.transform.parent = parent.transform;
		else scene.Add(g);
		return g;
	}

	static UILabel Label(string name, GameObject parent, string text = "")
	{
		var label = Make(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	static UISprite Sprite(string name, GameObject parent, string spriteName, bool active = true)
	{
		var sprite = Make(name, parent, active).AddComponent<UISprite>();
		sprite.spriteName = spriteName;
		return sprite;
	}

	// A button shows its word; NGUI's button message sends the method to the target.
	static GameObject Button(string word, GameObject parent, GameObject target, string method)
	{
		var button = Label(word, parent, word).gameObject;
		buttons[word] = (button, target, method);
		return button;
	}

	/// <summary>
	/// Every reference is filled here, before Settle runs Awake and Start, so those methods find
	/// them set.
	/// </summary>
	static void Logo()
	{
		var logo = Make("Logo");
		var handler = logo.AddComponent<MainLogoHandler>();
		handler.versionText = Label("Version", logo);
		handler.policyText = Label("Policy", logo);
		handler.continueSprite = Sprite("Continue", logo, "continue");
	}

	/// <summary>
	/// The help page starts inactive. OnButtonHelp hides menuPanel, whose object is the page
	/// itself, so "help" stops counting and "mail" and "helpback" count once HelpPage is shown.
	/// </summary>
	static void MainMenuButton()
	{
		var page = Make("MainMenuPage");
		var menu = page.AddComponent<MainMenuHandler>();
		menu.menuPanel = page.AddComponent<UIPanel>();
		Button("help", page, page, "OnButtonHelp");
		var help = Make("HelpPage", null, false);
		var helpHandler = menu.helpHandler = help.AddComponent<HelpHandler>();
		helpHandler.helpPanel = help.AddComponent<UIPanel>();
		helpHandler.mainMenuHandler = menu;
		Label("Text", help, "How to play");
		Button("mail", help, help, "OnButtonMail");
		Button("helpback", help, help, "OnButtonBack");
	}

	// The gun shop, or the try shop: the same item list with names instead of prices and no preview.
	static void Shop(bool isGunShop)
	{
		// Tab i owns the button "tab i", atlas i and the group root Tab i under Items, at the same
		// index in all three arrays.
		var shop = Make("Shop");
		var panel = Make("ShopPanel", shop);
		var tabs = Make("Tabs", panel).AddComponent<TabHandler>();
		var handler = Make("Items", panel).AddComponent<GunShopItemHandler>();
		tabs.messageTarget = handler.gameObject;
		tabs.tabs = new GameObject[4];
		handler.itemAtlas = new UIAtlas[4];
		handler.itemsGroupRoot = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			// Each tab button goes to TabHandler.OnClickTab, which passes it on to Items, the
			// messageTarget.
			tabs.tabs[i] = Button("tab " + i, tabs.gameObject, tabs.gameObject, "OnClickTab");
			handler.itemAtlas[i] = new GameObject("Atlas" + i).AddComponent<UIAtlas>();
			handler.itemsGroupRoot[i] = Make("Tab" + i, handler.gameObject);
		}
		// Like the atlases, the prefab is made without Make, so it is in no scene and never shown
		// or updated. Its children are wired to the script, so a copy made by Instantiate gets
		// fields that point at its own children.
		var prefab = new GameObject("GunShopItem");
		var item = prefab.AddComponent<GunShopItem>();
		item.itemSprite = Sprite("Icon", prefab, null);
		item.moneyLabel = Label("Money", prefab);
		// The lock starts hidden; setItemStatus shows it only for Locked items.
		item.lockSprite = Sprite("Lock", prefab, "lock", false);
		handler.gunShopItemPrefab = prefab;
		handler.itemFocus = Sprite("Focus", panel, "focus");
		handler.viewCamera = Make("Camera", panel).AddComponent<UIDraggableCamera>();
		handler.tabHandler = tabs;
		handler.isGunShop = isGunShop;
		var arrows = Make("Arrows", panel);
		arrows.AddComponent<TabArrowHandler>();
		handler.arrowLeft = Sprite("Left", arrows, "arrow_left").gameObject.AddComponent<UIButton>();
		handler.arrowRight = Sprite("Right", arrows, "arrow_right").gameObject.AddComponent<UIButton>();
		// The try shop stops here, leaving gunshopMainInfo and characterCtlScript on the handler
		// null.
		if (!isGunShop) return;
		var main = shop.AddComponent<GunShopMain>();
		main.gunShopPanel = panel;
		Button("cash", panel, shop, "OnClickAddCash");
		Button("coin", panel, shop, "OnClickAddCoin");
		Button("levelselect", panel, shop, "openLevelSelect");
		// One GunShopMainInfo is shared by GunShopMain and the item handler.
		var info = main.gunShopMainInfo = handler.gunshopMainInfo = Make("MainInfo", panel).AddComponent<GunShopMainInfo>();
		info.nameLabel = Label("Name", info.gameObject);
		info.priceLabel = Label("Price", info.gameObject);
		info.statusLabel = Label("Status", info.gameObject);
		info.gunShopMain = main;
		info.itemHandler = handler;
		Button("upgrade", info.gameObject, info.gameObject, "OnButtonUpgrade");
		main.characterCtlScript = handler.characterCtlScript = Make("Preview", panel).AddComponent<CharacterControl>();
		// The upgrade panel starts inactive under Shop, so "shopback" cannot be clicked until the
		// panel is shown.
		var upgrade = main.gunUpgradePanel = Make("UpgradePanel", shop, false);
		main.upgradeInfo = upgrade.AddComponent<UpgradeInfo>();
		main.upgradeInfo.nameLabel = Label("Name", upgrade);
		main.upgradeInfo.dataLabel = Label("Data", upgrade);
		main.weaponCtlScript = Make("Weapon", upgrade).AddComponent<WeaponCtl>();
		Button("shopback", upgrade, shop, "returnGunShop");
	}
}
