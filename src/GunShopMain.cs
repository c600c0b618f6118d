/*
 * Runs the shop scene around its two panels, the item list and the upgrade page. Start refreshes
 * the new-gun remind data and creates at most one banner viewer and one offer-wall viewer, chosen
 * by ConstInstance flags. openWeaponPage and returnGunShop swap the panels, toggle the banner and
 * set isUpgrading, which Update reads so the back key leaves the scene from the list but only
 * closes the upgrade page. OnDestroy saves equipment, player and remind data before the scene
 * goes.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class GunShopMain : MonoBehaviour
{
	/// <summary>
	/// Banner viewer; adViewer2 holds the offer-wall viewer.
	/// </summary>
	private object adViewer;
	private object adViewer2;
	public CharacterControl characterCtlScript;
	public WeaponCtl weaponCtlScript;
	public UpgradeInfo upgradeInfo;
	public GunShopMainInfo gunShopMainInfo;
	public GameObject gunShopPanel;
	public GameObject gunUpgradePanel;
	private bool isUpgrading;

	public void Start()
	{
		ConstInstance.setAllNewGunRemindData();
		ADInit();
	}

	public void ADInit()
	{
		// The first flag that is set picks the viewers; later flags are ignored.
		if (adViewer == null)
		{
			if (ConstInstance.useAdMob)
			{
				adViewer = new AdMobViewer(ConstInstance.operatorChannel, ConstInstance.buildLocal, false);
			}
			else if (ConstInstance.useAdwo)
			{
				adViewer = new AdwoViewer(ConstInstance.operatorChannel, ConstInstance.buildLocal, false);
			}
			else if (ConstInstance.useUmeng)
			{
				adViewer = new UmengViewer(ConstInstance.operatorChannel, ConstInstance.buildLocal, false);
				if (ConstInstance.useDianJinOfferWall)
				{
					adViewer2 = new DianJinViewer();
				}
			} else if (ConstInstance.useDianJinOfferBanner) {
				adViewer = new DianJinViewer();
			} else if (!ConstInstance.useDianJinOfferBanner && ConstInstance.useDianJinOfferWall) {
				adViewer2 = new DianJinViewer();}
			else if (ConstInstance.useYijifenOfferWall)
			{
				adViewer2 = YijifenViewer.Instance;
			}
			else if (ConstInstance.useTNKOfferWall)
			{
				adViewer2 = TNKViewer.Instance;
			}
		}
	}

	public void showAD(bool isShow)
	{
		if (adViewer != null)
		{
			// Casts follow the same flag order as ADInit, so each cast matches the object created
			// there; with only an offer wall configured, adViewer stays null and nothing shows.
			if (ConstInstance.useAdMob)
			{
				(adViewer as AdMobViewer).setupAds(isShow, 81, ConstInstance.showAdMobDebug);
			}
			else if (ConstInstance.useAdwo)
			{
				(adViewer as AdwoViewer).setupAds(isShow, 81, ConstInstance.showAdMobDebug);
			}
			else if (ConstInstance.useUmeng)
			{
				(adViewer as UmengViewer).setupAds(isShow, 81, ConstInstance.showAdMobDebug);
			} else if (ConstInstance.useDianJinOfferBanner) {
				(adViewer as DianJinViewer).setupAds(isShow, 81, ConstInstance.showAdMobDebug);
			}
		}
	}

	public void Update()
	{
		if (Paladin.Util.Utility.onBack_check())
		{
			if (!isUpgrading)
			{
				openLevelSelect();
			}
			else
			{
				returnGunShop();
			}
		}
	}

	public void OnClickAddCash(GameObject gameObject)
	{
		StartCoroutine(OnButtonStore(0));
	}

	public void OnClickAddCoin(GameObject gameObject)
	{
		StartCoroutine(OnButtonStore(1));
	}

	/// <summary>
	/// The type is only logged, so both buttons open the same offer wall. It runs as a coroutine so
	/// the last branch can wait a second after init before showing offers and fetching points.
	/// </summary>
	public IEnumerator OnButtonStore(int type)
	{
		if (Debug.isDebugBuild)
		{
			Debug.Log("GunShopMain OnButtonStore type:" + type);
		}
		if (ConstInstance.useDianJinOfferWall)
		{
			// The wall lives in adViewer when the banner flag also created it there, and otherwise
			// in adViewer2.
			if (ConstInstance.useDianJinOfferBanner)
			{
				if (adViewer != null)
					(adViewer as DianJinViewer).showOfferWall(Debug.isDebugBuild);
			}
			else
			{
				if (adViewer2 != null)
					(adViewer2 as DianJinViewer).showOfferWall(Debug.isDebugBuild);
			}
		} 
		else if (ConstInstance.useYijifenOfferWall)
		{
			if (adViewer2 != null)
				(adViewer2 as YijifenViewer).showOfferWall(Debug.isDebugBuild);
		}
		else if (ConstInstance.useTapJoy) {
			TapjoyAndroid.init("YOUR_TAPJOY_APP_ID", "YOUR_TAPJOY_SECRET_KEY", false);
			yield return new WaitForSeconds(1);
			TapjoyAndroid.showOffers();
			TapjoyAndroid.getTapPoints();
		}
	}

	public void openLevelSelect(GameObject gameObject)
	{
		ConstInstance.PlaySound(1);
		openLevelSelect();
	}

	/// <summary>
	/// The back-key path skips the click sound played by the overload above.
	/// </summary>
	public void openLevelSelect()
	{
		reset();
		ConstInstance.instance.levelLoadFade.FadeAndLoadLevel("GameLevelSelect");
	}

	public void reset()
	{
		// Cleared so the next shop opening selects equipped items rather than try indices for the
		// active tab.
		ConstInstance.openTrainingfromStore = false;
	}

	public void OnDestroy()
	{
		if (Debug.isDebugBuild)
		{
			Debug.Log("GunShopMain OnDestroy ()");
		}
		ConstInstance.storeData(StoreDataType.Equipments, true);
		ConstInstance.storeData(StoreDataType.PlayerInfo, true);
		ConstInstance.storeData(StoreDataType.GunRemind, true);
		ConstInstance.checkSpecialArchievements();
		// The file write comes last, after the stored data and the achievement check.
		ConstInstance.writeFile();

	}

	public void openWeaponPage(int tabIndex, int itemIndex, int equitmentID)
	{
		gunShopPanel.SetActive(false);
		gunUpgradePanel.SetActive(true);
		upgradeInfo.SetWenponData(tabIndex, itemIndex, equitmentID);
		// Hands the weapon page the character's current gun resource path, weapon object name and
		// upgrade data.
		weaponCtlScript.setWeapon(characterCtlScript.saveGunResPath, characterCtlScript.weaponObject.name, characterCtlScript.getWeaponUpdateData());
		showAD(true);
		isUpgrading = true;
	}

	public void returnGunShop(GameObject gameObject)
	{
		returnGunShop();
	}

	public void returnGunShop()
	{
		showAD(false);
		isUpgrading = false;
		ConstInstance.PlaySound(1);
		gunUpgradePanel.SetActive(false);
		gunShopPanel.SetActive(true);
		// Refreshes the character's weapon and the main info once the list is shown again.
		characterCtlScript.updateWeapon();
		gunShopMainInfo.updateMainLayout();
	}
}
