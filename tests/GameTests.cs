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
	static StringWriter output;

	static string Run(params string[] args)
	{
		Host.Quit();
		foreach (var type in new[] { typeof(ConstInstance), typeof(UnityEngine.Screen), typeof(Application), typeof(YijifenViewer), typeof(TNKViewer) }) Reset(type);
		Console.SetOut(output = new StringWriter());
		Host.Start(args.Prepend("persistentDataPath=" + Directory.CreateTempSubdirectory().FullName).ToArray());
		return output.ToString();
	}

	// Puts a class's static fields back to their start values.
	static unsafe void Reset(Type type)
	{
		foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral))
			field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
		if (type.TypeInitializer != null) ((delegate*<void>)type.TypeInitializer.MethodHandle.GetFunctionPointer())();
	}

	static string Step(string word)
	{
		int start = output.GetStringBuilder().Length;
		Host.Event(word);
		return output.ToString().Substring(start);
	}

	static string Lines(string text, string prefix) => string.Join("|", text.Split('\n').Where(l => l.StartsWith(prefix)).Select(l => l.Trim()));

	static GunShopItemHandler Handler => Host.Find<GunShopItemHandler>();

	static GunShopItem Item(int tab, int storeIndex) => Handler.itemsGroupRoot[tab].GetComponentsInChildren<GunShopItem>(true)[storeIndex];

	[Fact]
	public void LogoShowsVersionAndPolicyBlinksAndContinues()
	{
		string start = Run("Logo", "buildLocal=2", "bundleVersion=2.1", "bundleVersionCode=7");
		Assert.Contains("Logo/Version: v2.1(7)", start);
		Assert.Contains("本游戏为反恐突击队二代", start);
		Step("frame");
		Assert.DoesNotContain("Continue", Step("frame"));
		Assert.DoesNotContain("Continue", Step("frame"));
		Assert.Contains("Continue", Step("frame"));
		Assert.Contains("LoadLevel MainMenu", Step("touch"));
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
		Host.Start("MainMenu");
		string second = output.ToString().Substring(first.Length);
		Assert.Equal("", Lines(second, "[Flurry]"));
		Assert.Contains("MainMenuPage/help", second);
	}

	[Fact]
	public void HelpOpensClosesAndMails()
	{
		Run("MainMenu", "help");
		string mail = Step("mail");
		Assert.Contains("[Application] OpenURL mailto:", mail);
		Assert.Contains("[Flurry] logEvent WebLink URL=" + MainMenuHandler.webURL[2], mail);
		string close = Step("helpback");
		Assert.Contains("[Audio] play back", close);
		Assert.Contains("MainMenuPage/help", close);
		Assert.DoesNotContain("HelpPage", close);
		Assert.Contains("HelpPage", Step("help"));
		close = Step("back");
		Assert.DoesNotContain("[Audio]", close);
		Assert.Contains("MainMenuPage/help", close);
		Assert.DoesNotContain("HelpPage", close);
	}

	[Fact]
	public void GunShopListsTabsInPriceOrderAndScrollsToTheEquippedItem()
	{
		string start = Run("GunShop", "width=480");
		var items = Handler.itemsGroupRoot[0].GetComponentsInChildren<GunShopItem>(true).OrderBy(i => i.getGunShopIndex());
		Assert.Equal(new[] { "m4a1", "mp5", "ak47", "m16", "scar", "aug" }, items.Select(i => i.itemSprite.spriteName));
		Assert.Equal(new[] { 0f, 160, 320, 480, 640, 800 }, items.Select(i => i.transform.localPosition.x));
		Assert.Contains("0004500_Item_0_04/Money: [ff0000]4500", start);
		Assert.Contains("0004500_Item_0_04/Lock: sprite lock", start);
		Assert.Contains("0000600_Item_0_03/Money: \n", start);
		Assert.Contains("0002000_Item_0_05/Focus", start);
		Assert.Contains("Camera: x 480", start);
		Assert.Contains("Camera: x 0", Run("GunShop"));
	}

	[Fact]
	public void ArrowsShowOnlyWhenATabOverflowsAndFollowTheSelectedSlot()
	{
		Assert.DoesNotContain("Arrows/", Run("GunShop", "width=480"));
		string tab1 = Step("tab 1");
		Assert.Contains("Arrows/Right", tab1);
		Assert.DoesNotContain("Arrows/Left", tab1);
		Assert.Contains("Arrows/Left", Run("TryShop", "width=480"));
		Assert.DoesNotContain("Arrows/", Run("GunShop", "tab", "1"));
	}

	[Fact]
	public void TabsKeepEachTabsItemAndScrollPosition()
	{
		Run("GunShop", "width=480", "item", "1");
		var camera = Handler.viewCamera.transform;
		camera.localPosition = new Vector3(160, 0, 0);
		Step("tab 3");
		Assert.Equal(0, camera.localPosition.x);
		Assert.Equal(0, Handler.getItemIndex());
		Step("item 1");
		Step("tab 0");
		Assert.Equal(160, camera.localPosition.x);
		Assert.Equal(3, Handler.getItemIndex());
		Step("tab 3");
		Assert.Equal(2, Handler.getItemIndex());
	}

	[Fact]
	public void ItemClicksSelectPreviewAndMarkSeen()
	{
		Run("GunShop", "item", "5");
		var preview = Host.Find<CharacterControl>();
		Assert.Equal(5, Handler.getItemIndex());
		Assert.Equal("m16", preview.weaponObject.name);
		Assert.Equal(1, ConstInstance.GunRemindData[0][3]);
		Assert.Contains("MainInfo/Name: MP5", Step("item 1"));
		Assert.Equal("mp5", preview.weaponObject.name);
		Assert.Equal(2, ConstInstance.GunRemindData[0][3]);
		Assert.False(Handler.isDoubleClick());
		Step("item 1");
		Assert.True(Handler.isDoubleClick());
		Step("tab 3");
		Step("item 1");
		Assert.Equal("sniper", preview.characterModel.name);
		Assert.Equal(80, preview.characterLife);
		Assert.Equal("mp5", preview.weaponObject.name);
	}

	[Fact]
	public void TryShopShowsNamesAndStartsOnTheTriedItems()
	{
		string start = Run("TryShop");
		Assert.Contains("0003000_Item_0_02/Money: SCAR", start);
		Assert.Contains("0003000_Item_0_02/Focus", start);
		Assert.Equal(new[] { 2, 0, 0, 1 }, Handler.getCurrentItemIndex());
		Run("GunShop", "openTrainingfromStore=true");
		Assert.Equal(new[] { 2, 1, 1, 0 }, Handler.getCurrentItemIndex());
	}

	[Fact]
	public void UpdateMoneyStatusRepricesEveryItem()
	{
		Run("GunShop");
		ConstInstance.playerInfo.money = 3000;
		Handler.updateMoneyStatus();
		Assert.Equal("3000", Item(0, 2).moneyLabel.text);
		Assert.Equal("[ff0000]4500", Item(0, 4).moneyLabel.text);
		Assert.Equal("2000", Item(3, 2).moneyLabel.text);
	}

	[Theory]
	[InlineData("useAdMob=true useUmeng=true useDianJinOfferWall=true", "AdMobViewer created|AdMobViewer shows the banner|AdMobViewer hides the banner")]
	[InlineData("useUmeng=true useDianJinOfferWall=true", "UmengViewer created|DianJinViewer created|UmengViewer shows the banner|UmengViewer hides the banner")]
	[InlineData("useDianJinOfferBanner=true useYijifenOfferWall=true", "DianJinViewer created|DianJinViewer shows the banner|DianJinViewer hides the banner")]
	[InlineData("useDianJinOfferWall=true", "DianJinViewer created")]
	public void AdsFollowTheFirstMatchingFlagAndShowOnTheUpgradePage(string flags, string ads)
	{
		Assert.Equal(ads, Lines(Run(flags.Split(' ').Concat(new[] { "GunShop", "upgrade", "shopback" }).ToArray()), "[Ads]").Replace("[Ads] ", ""));
	}

	[Theory]
	[InlineData("useDianJinOfferBanner=true useDianJinOfferWall=true", "[Ads] DianJinViewer opens the offer wall")]
	[InlineData("useUmeng=true useDianJinOfferWall=true", "[Ads] DianJinViewer opens the offer wall")]
	[InlineData("useYijifenOfferWall=true useTapJoy=true", "[Ads] YijifenViewer opens the offer wall")]
	[InlineData("useTapJoy=true", "[Tapjoy] init|[Engine] wait 1s|[Tapjoy] showOffers|[Tapjoy] getTapPoints 0")]
	[InlineData("useAdMob=true", "")]
	public void CashAndCoinOpenTheChosenOfferWall(string flags, string wall)
	{
		Run(flags.Split(' ').Append("GunShop").ToArray());
		Assert.Equal(wall, Lines(Step("cash"), "["));
		Assert.Equal(wall, Lines(Step("coin"), "["));
	}

	[Fact]
	public void UpgradePageShowsTheWeaponAndReturnsToTheShop()
	{
		Run("GunShop", "item", "1");
		string page = Step("upgrade");
		Assert.Contains("UpgradePanel/Name: MP5", page);
		Assert.Contains("UpgradePanel/Data: Damage 22  Fire rate 12", page);
		Assert.Contains("Weapon/mp5: model", page);
		Assert.DoesNotContain("ShopPanel", page);
		Assert.Equal(new[] { 22, 12 }, Host.Find<WeaponCtl>().updateData);
		foreach (string back in new[] { "shopback", "back" })
		{
			string shop = Step(back);
			Assert.Contains("[Audio] play back", shop);
			Assert.Contains("MainInfo/Name: MP5", shop);
			Assert.Contains("Preview/mp5: model", shop);
			Assert.DoesNotContain("UpgradePanel", shop);
			Assert.DoesNotContain("LoadLevel", shop);
			Step("upgrade");
		}
	}

	[Fact]
	public void LeavingSavesThePlayerAndTheNextRunStartsFromIt()
	{
		string dir = Directory.CreateTempSubdirectory().FullName, save = Path.Combine(dir, "save.txt");
		Assert.Contains("LoadLevel GameLevelSelect", Run("GunShop", "persistentDataPath=" + dir, "openTrainingfromStore=true", "item", "1", "back"));
		Assert.False(ConstInstance.openTrainingfromStore);
		Assert.Equal(new[] { "Equipments=2,2,1,2,0,2;1,2,1,0;1,2,0;2,1,1", "PlayerInfo=1500;5,1,1,0", "GunRemind=1,1,2,2,0,1;1,1,1,0;1,1,0;1,1,1", "Archievements=0,0,0,0" }, File.ReadAllLines(save));
		string leave = Run("GunShop", "persistentDataPath=" + dir, "levelselect");
		Assert.Contains("[Audio] play back", leave);
		Assert.Contains("LoadLevel GameLevelSelect", leave);
		Assert.Equal(2, ConstInstance.GunRemindData[0][3]);
		File.WriteAllLines(save, new[] { "Equipments=2,2,1,2,0,2;2,2,2,2;1,2,0;2,1,1", "PlayerInfo=9000;5,1,1,0" });
		Assert.Contains("0001500_Item_1_00/Money: \n", Run("GunShop", "persistentDataPath=" + dir, "tab", "1"));
		Step("back");
		Assert.Contains("Archievements=0,1,0,0", File.ReadAllText(save));
		File.WriteAllText(save, File.ReadAllText(save).Replace("2,2,2,2", "2,2,2,1"));
		Run("GunShop", "persistentDataPath=" + dir, "back");
		Assert.Contains("Archievements=0,1,0,0", File.ReadAllText(save));
	}
}
