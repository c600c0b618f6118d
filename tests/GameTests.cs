/*
 * Tests that drive the game's scenes in-process through the host and check both the console text
 * it prints and the state left in shared statics. Run tears down the previous run, restores the
 * start values of the static-holding classes, swaps in a fresh console writer and starts the host
 * with a new temporary save folder put ahead of the test's own arguments. Step sends one event and
 * returns only the text that event printed, and Lines filters that text by prefix. Parallel test
 * execution is turned off because every test shares the console and these statics.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the host's scenes in this process, from the start values and with a save folder of its own.
public class GameTests
{
	/// <summary>
	/// Holds everything printed since the last Run; Step and the second Host.Start in the analytics
	/// test read slices of this same buffer.
	/// </summary>
	static StringWriter output;

	/// <summary>
	/// Quitting first ends any scene left from the previous test. The statics are reset before
	/// Start so the new run reads start values, and the writer is replaced before Start so the
	/// returned text holds only this run's output.
	/// </summary>
	static string Run(params string[] args)
	{
		Host.Quit();
		foreach (var type in new[] { typeof(ConstInstance), typeof(UnityEngine.Screen), typeof(Application), typeof(YijifenViewer) }) Reset(type);
		Console.SetOut(output = new StringWriter());
		Host.Start(args.Prepend("persistentDataPath=" + Directory.CreateTempSubdirectory().FullName).ToArray());
		return output.ToString();
	}

	// Puts a class's static fields back to their start values.
	static unsafe void Reset(Type type)
	{
		// Const fields are skipped because reflection cannot assign them. Every other static is
		// zeroed first: value types get their default and reference types get null.
		foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral))
			field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
		// The runtime runs a static constructor only once per process, so it is called here
		// through its function pointer to rerun the field initializers. A type without a static
		// initializer keeps the zeroed values.
		if (type.TypeInitializer != null) ((delegate*<void>)type.TypeInitializer.MethodHandle.GetFunctionPointer())();
	}

	/// <summary>
	/// Records the buffer length before the event. For example, if 500 characters were already
	/// written, only the text from index 500 onward is returned.
	/// </summary>
	static string Step(string word)
	{
		int start = output.GetStringBuilder().Length;
		Host.Event(word);
		return output.ToString().Substring(start);
	}

	/// <summary>
	/// Keeps the lines that start with the prefix and joins them with '|'. When no line matches it
	/// returns an empty string, which several assertions expect.
	/// </summary>
	static string Lines(string text, string prefix) => string.Join("|", text.Split('\n').Where(l => l.StartsWith(prefix)));

	/// <summary>
	/// Looked up on each access so it always refers to the handler of the current run.
	/// </summary>
	static GunShopItemHandler Handler => Host.Find<GunShopItemHandler>();

	[Fact]
	public void LogoShowsVersionAndPolicyBlinksAndContinues()
	{
		string start = Run("Logo", "buildLocal=2");
		Assert.Contains("Logo/Version: v1.0.0(1)", start);
		Assert.Contains("本游戏为反恐突击队二代", start);
		// Continue is absent after the second frame and present after the fourth.
		Step("frame");
		Assert.DoesNotContain("Continue", Step("frame"));
		Step("frame");
		Assert.Contains("Continue", Step("frame"));
		Assert.Contains("LoadLevel MainMenu", Step("touch"));
		// Back skips the logo at once. A click alone does nothing, but on the Windows player a
		// click also moves on to the main menu.
		Assert.Contains("LoadLevel MainMenu", Run("Logo", "back"));
		Assert.DoesNotContain("LoadLevel", Run("Logo", "click"));
		Assert.Contains("LoadLevel MainMenu", Run("Logo", "platform=WindowsPlayer", "click"));
	}

	[Fact]
	public void MainMenuStartsTheAnalyticsSessionOnce()
	{
		string first = Run("MainMenu", "operatorChannel=3");
		Assert.Equal("[Flurry] setContinueSessionMillis 120000|[Flurry] onStartSession|[Flurry] logEvent BuildInfo Device=" + SystemInfo.deviceModel + "_" + SystemInfo.operatingSystem + ", Channel=3_0|[Flurry] onPageView", Lines(first, "[Flurry]"));
		Assert.Contains("LoadLevelAdditive MainMenuButton", first);
		// Starting again without Quit leaves the earlier session in place, so the text after the
		// first run must hold no Flurry line.
		Host.Start("MainMenu");
		Assert.Equal("", Lines(output.ToString().Substring(first.Length), "[Flurry]"));
		Assert.Contains("MainMenuPage/help", Step("frame"));
	}

	[Fact]
	public void HelpOpensClosesAndMails()
	{
		Run("MainMenu", "help");
		string mail = Step("mail");
		Assert.Contains("[Application] OpenURL mailto:", mail);
		Assert.Contains("[Flurry] logEvent WebLink URL=" + MainMenuHandler.webURL[2], mail);
		// Help is reopened at the end of each pass so both close paths start from an open page.
		// Only helpback plays the back sound.
		foreach (string back in new[] { "helpback", "back" })
		{
			string close = Step(back);
			Assert.Equal(back == "helpback", close.Contains("[Audio] play back"));
			Assert.Contains("MainMenuPage/help", close);
			Assert.DoesNotContain("HelpPage", close);
			Assert.Contains("HelpPage", Step("help"));
		}
	}

	[Fact]
	public void GunShopListsTabsInPriceOrderAndScrollsToTheEquippedItem()
	{
		string start = Run("GunShop", "width=480");
		var items = Handler.itemsGroupRoot[0].GetComponentsInChildren<GunShopItem>(true).OrderBy(i => i.getGunShopIndex());
		Assert.Equal(new[] { "m4a1", "mp5", "ak47", "m16", "scar", "aug" }, items.Select(i => i.itemSprite.spriteName));
		// The six items sit 160 apart in shop-index order, from 0 to 800.
		Assert.Equal(new[] { 0f, 160, 320, 480, 640, 800 }, items.Select(i => i.transform.localPosition.x));
		Assert.Contains("0004500_Item_0_04/Money: [ff0000]4500\n| 0004500_Item_0_04/Lock: sprite lock", start);
		Assert.Contains("0000600_Item_0_03/Money: \n", start);
		Assert.Contains("0002000_Item_0_05/Focus", start);
		Assert.Contains("Camera: x 480", start);
		// Without a width the camera stays at 0.
		Assert.Contains("Camera: x 0", Run("GunShop"));
	}

	[Fact]
	public void ArrowsShowOnlyWhenATabOverflowsAndFollowTheSelectedSlot()
	{
		string start = Run("GunShop", "width=480");
		Assert.Contains("Arrows/Left", start);
		Assert.DoesNotContain("Arrows/Right", start);
		string tab1 = Step("tab 1");
		Assert.Contains("Arrows/Right", tab1);
		Assert.DoesNotContain("Arrows/Left", tab1);
		Assert.Contains("Arrows/Left", Run("TryShop", "width=480"));
		// When the tab and item are passed as start arguments, no arrows are printed.
		Assert.DoesNotContain("Arrows/", Run("GunShop", "tab", "1"));
	}

	[Fact]
	public void TabsKeepEachTabsItemAndScrollPosition()
	{
		Run("GunShop", "width=480", "item", "1");
		var camera = Handler.viewCamera.transform;
		// The scroll position is set by hand so the test can check that tab 0 remembers it.
		camera.localPosition = new Vector3(160, 0, 0);
		Step("tab 3");
		Assert.Equal((0f, 0), (camera.localPosition.x, Handler.getItemIndex()));
		Step("item 1");
		Step("tab 0");
		Assert.Equal((160f, 3), (camera.localPosition.x, Handler.getItemIndex()));
		Step("tab 3");
		// Tab 3 recalls the index it had when it was left, which is 2.
		Assert.Equal(2, Handler.getItemIndex());
	}

	[Fact]
	public void ItemClicksSelectPreviewAndMarkSeen()
	{
		Run("GunShop", "item", "5");
		var preview = Host.Find<CharacterControl>();
		Assert.Equal((5, "m16", 1), (Handler.getItemIndex(), preview.weaponObject.name, ConstInstance.GunRemindData[0][3]));
		Assert.Contains("MainInfo/Name: MP5", Step("item 1"));
		Assert.Equal(("mp5", 2, false), (preview.weaponObject.name, ConstInstance.GunRemindData[0][3], Handler.isDoubleClick()));
		Step("item 1");
		// A second click on the same item counts as a double click, while the first click does
		// not.
		Assert.True(Handler.isDoubleClick());
		Step("tab 3");
		Step("item 1");
		// Tab 3 changes the character to the sniper with 80 life, and the weapon stays mp5.
		Assert.Equal(("sniper", 80, "mp5"), (preview.characterModel.name, preview.characterLife, preview.weaponObject.name));
	}

	[Fact]
	public void TryShopShowsNamesAndStartsOnTheTriedItems()
	{
		string start = Run("TryShop");
		Assert.Contains("0003000_Item_0_02/Money: SCAR\n| 0003000_Item_0_02/Focus", start);
		Assert.Equal(new[] { 2, 0, 0, 1 }, Handler.getCurrentItemIndex());
		Run("GunShop", "openTrainingfromStore=true");
		// With openTrainingfromStore set, the start indices differ in every tab except the first.
		Assert.Equal(new[] { 2, 1, 1, 0 }, Handler.getCurrentItemIndex());
	}

	[Fact]
	public void UpdateMoneyStatusRepricesEveryItem()
	{
		Run("GunShop");
		ConstInstance.playerInfo.money = 3000;
		Handler.updateMoneyStatus();
		var prices = Handler.itemsGroupRoot.Select(tab => string.Join(",", tab.GetComponentsInChildren<GunShopItem>(true).Select(i => i.moneyLabel.text)));
		// With money at 3000, only prices above it get the red prefix. An item priced at exactly
		// 3000 is printed plain.
		Assert.Equal(new[] { ",,3000,,[ff0000]4500,", "1500,,900,500", "2500,,[ff0000]5000", ",[ff0000]3500,2000" }, prices);
	}

	[Theory]
	[InlineData("useAdMob=true useUmeng=true useDianJinOfferWall=true", "AdMobViewer created|AdMobViewer shows the banner|AdMobViewer hides the banner")]
	[InlineData("useUmeng=true useDianJinOfferWall=true", "UmengViewer created|DianJinViewer created|UmengViewer shows the banner|UmengViewer hides the banner")]
	[InlineData("useDianJinOfferBanner=true useYijifenOfferWall=true", "DianJinViewer created|DianJinViewer shows the banner|DianJinViewer hides the banner")]
	[InlineData("useDianJinOfferWall=true useYijifenOfferWall=true", "DianJinViewer created")]
	public void AdsFollowTheFirstMatchingFlagAndShowOnTheUpgradePage(string flags, string ads)
	{
		// In the last case the offer-wall viewer is created but no banner is shown or hidden.
		Assert.Equal(ads, Lines(Run(flags.Split(' ').Concat(new[] { "GunShop", "upgrade", "shopback" }).ToArray()), "[Ads]").Replace("[Ads] ", ""));
	}

	[Theory]
	[InlineData("useDianJinOfferBanner=true useDianJinOfferWall=true", "[Ads] DianJinViewer opens the offer wall")]
	[InlineData("useYijifenOfferWall=true useTapJoy=true", "[Ads] YijifenViewer opens the offer wall")]
	[InlineData("useTapJoy=true", "[Tapjoy] init|[Engine] wait 1s|[Tapjoy] showOffers|[Tapjoy] getTapPoints 0")]
	[InlineData("useAdMob=true", "")]
	public void CashAndCoinOpenTheChosenOfferWall(string flags, string wall)
	{
		Run(flags.Split(' ').Append("GunShop").ToArray());
		// Cash and coin must print the same lines. With AdMob alone, neither prints anything.
		Assert.Equal(wall, Lines(Step("cash"), "["));
		Assert.Equal(wall, Lines(Step("coin"), "["));
	}

	[Fact]
	public void UpgradePageShowsTheWeaponAndReturnsToTheShop()
	{
		Run("GunShop", "item", "1");
		// The upgrade page is opened twice so that both shopback and back are checked as ways to
		// return without a scene load.
		foreach (string back in new[] { "shopback", "back" })
		{
			string page = Step("upgrade");
			Assert.Contains("| UpgradePanel/Name: MP5\n| UpgradePanel/Data: Damage 22  Fire rate 12\n| Weapon/mp5: model\n| UpgradePanel/shopback", page);
			Assert.DoesNotContain("ShopPanel", page);
			string shop = Step(back);
			Assert.Contains("[Audio] play back", shop);
			Assert.Contains("MainInfo/Name: MP5", shop);
			Assert.Contains("Preview/mp5: model", shop);
			Assert.DoesNotContain("UpgradePanel", shop);
			Assert.DoesNotContain("LoadLevel", shop);
		}
	}

	[Fact]
	public void LeavingSavesThePlayerAndTheNextRunStartsFromIt()
	{
		// The same folder is passed to every run so that each run reads the previous run's
		// save.txt.
		string dir = "persistentDataPath=" + Directory.CreateTempSubdirectory().FullName, save = Path.Combine(dir.Split('=')[1], "save.txt");
		Assert.Contains("LoadLevel GameLevelSelect", Run("GunShop", dir, "openTrainingfromStore=true", "item", "1", "back"));
		Assert.False(ConstInstance.openTrainingfromStore);
		Assert.Equal(new[] { "Equipments=2,2,1,2,0,2;1,2,1,0;1,2,0;2,1,1", "PlayerInfo=1500;5,1,1,0", "GunRemind=1,1,2,2,0,1;1,1,1,0;1,1,0;1,1,1", "Archievements=0,0,0,0" }, File.ReadAllLines(save));
		Assert.Contains("[Audio] play back\nLevelLoadFade FadeAndLoadLevel GameLevelSelect", Run("GunShop", dir, "levelselect"));
		Assert.Equal(2, ConstInstance.GunRemindData[0][3]);
		// Every slot of tab 1 is set to 2 so the next run sets the second achievement.
		File.WriteAllLines(save, new[] { "Equipments=2,2,1,2,0,2;2,2,2,2;1,2,0;2,1,1", "PlayerInfo=9000;5,1,1,0" });
		Assert.Contains("0001500_Item_1_00/Money: \n", Run("GunShop", dir, "tab", "1", "back"));
		Assert.Contains("Archievements=0,1,0,0", File.ReadAllText(save));
		// The tab is no longer full, yet the achievement flag must stay set after another save.
		File.WriteAllText(save, File.ReadAllText(save).Replace("2,2,2,2", "2,2,2,1"));
		Run("GunShop", dir, "back");
		Assert.Contains("Archievements=0,1,0,0", File.ReadAllText(save));
	}
}
