/*
 * Runs a title screen. Start fills a version label and a policy text chosen by build locale.
 * Update advances to the main menu on back, touch or a desktop mouse click, and otherwise blinks a
 * continue sprite on a fixed interval. Every advance goes through doContinue, which hands the
 * scene change to the shared level fader.
 */
using UnityEngine;
using System;


[Serializable] 	
public class MainLogoHandler : MonoBehaviour
{
    public UILabel versionText;
    public UILabel policyText;
     
    public Color hightlightColor;
    public UISprite continueSprite;
    public float continueFlashTime = 1f;
    /// <summary>
    /// Seconds since the continue sprite last toggled; reset to zero at each toggle.
    /// </summary>
    float continuePassTime = 0;
     /// <summary>
     /// One entry per locale index; Start reads policyStr[ConstInstance.buildLocal], so buildLocal
     /// must lie in 0..4 for these five entries.
     /// </summary>
     private String[] policyStr= new String[]
    {
		"感謝您下載本遊戲試玩\n\n"+
		"本遊戲為火線突擊二代Alpha測試版，提供台灣玩家搶先體驗\n"+
		"主要目的為蒐集玩家意見，作為開發改良遊戲的參考依據\n\n"+
		"測試版僅開放部分關卡、武器、角色，紀錄資料將來無法在正式版使用，敬請見諒\n\n"+
		"歡迎您以E-mail或到範例科技FB粉絲頁，留下您寶貴的建議，謝謝",

		"感謝您下載本遊戲試玩\n\n"+
		"本遊戲為火線突擊二代Alpha測試版，提供台灣玩家搶先體驗\n"+
		"主要目的為蒐集玩家意見，作為開發改良遊戲的參考依據\n\n"+
		"測試版僅開放部分關卡、武器、角色，紀錄資料將來無法在正式版使用，敬請見諒\n\n"+
		"歡迎您以E-mail或到範例科技FB粉絲頁，留下您寶貴的建議，謝謝",

		"感谢您下载本游戏试玩\n\n"+
		"本游戏为反恐突击队二代Alpha测试版，提供玩家抢先体验\n"+
		"主要目的为搜集玩家意见，作为开发改良游戏的参考依据\n\n"+
		"测试版仅开放部分关卡、武器、角色，纪录资料将来无法在正式版使用，敬请见谅\n\n"+
		"欢迎您以E-mail或到范例科技微博粉丝页，留下您宝贵的建议，谢谢",
		
		"感謝您下載本遊戲試玩\n\n"+
		"本遊戲為火線突擊二代Alpha測試版，提供台灣玩家搶先體驗\n"+
		"主要目的為蒐集玩家意見，作為開發改良遊戲的參考依據\n\n"+
		"測試版僅開放部分關卡、武器、角色，紀錄資料將來無法在正式版使用，敬請見諒\n\n"+
		"歡迎您以E-mail或到範例科技FB粉絲頁，留下您寶貴的建議，謝謝",

		"感謝您下載本遊戲試玩\n\n"+
		"本遊戲為火線突擊二代Alpha測試版，提供台灣玩家搶先體驗\n"+
		"主要目的為蒐集玩家意見，作為開發改良遊戲的參考依據\n\n"+
		"測試版僅開放部分關卡、武器、角色，紀錄資料將來無法在正式版使用，敬請見諒\n\n"+
		"歡迎您以E-mail或到範例科技FB粉絲頁，留下您寶貴的建議，謝謝",
    };

    
    public virtual void Start()
    {
        // For example, bundle version 1.2 with code 15 gives the text v1.2(15).
        versionText.text = "v" + ConstInstance.bundleVersion+"("+ConstInstance.bundleVersionCode+")";

        policyText.text =policyStr[ConstInstance.buildLocal];
		policyText.pivot = UIWidget.Pivot.Left;
    }
    
    public virtual void Update()
    {
		if (Paladin.Util.Utility.onBack_check()){
			doContinue();
		}
        else {
            var touchCount = Input.touchCount;
            if (touchCount > 0)
                doContinue();
            // Desktop, web player and editor builds also accept a mouse click, since those platforms
            // report no touches.
            if (Application.platform == RuntimePlatform.OSXEditor ||
                    Application.platform == RuntimePlatform.WindowsEditor ||
                    Application.platform == RuntimePlatform.OSXPlayer ||
                    Application.platform == RuntimePlatform.WindowsPlayer ||
                    Application.platform == RuntimePlatform.OSXWebPlayer ||
                    Application.platform == RuntimePlatform.WindowsWebPlayer ||
                    Application.platform == RuntimePlatform.OSXDashboardPlayer)
                if (Input.GetKeyDown(KeyCode.Mouse0))
                    doContinue();
            // With continueFlashTime 1, the sprite flips about once a second, a two-second on/off
            // cycle; frames with a back press skip this timer.
            continuePassTime += Time.deltaTime;
            if (continuePassTime >= continueFlashTime)
            {
                // The toggle reads activeInHierarchy, so under an inactive parent the sprite is
                // set active at every interval.
                continueSprite.gameObject.SetActive(!continueSprite.gameObject.activeInHierarchy);
                continuePassTime = 0;
            }
        }
    }
    
	/// <summary>
	/// Single exit for back, touch and click input.
	/// </summary>
	public virtual void doContinue()
	{//MainMenu
		ConstInstance.instance.levelLoadFade.FadeAndLoadLevel("MainMenu");
	}
	
    
    public virtual void Main() {
    }
}
