/*
 * Shows or hides the help panel and, on a back press from the per-frame check or a button
 * callback, hides it and shows the main menu. A mail button opens a shared web link and reports it
 * to Flurry.
 */
using UnityEngine;
using System;
    
[Serializable]
public class HelpHandler : MonoBehaviour
{
    public UIPanel helpPanel;
	public TabHandler tabHandler;
    public MainMenuHandler mainMenuHandler;
    public Color fadeColor=Color.white;
    
    public virtual void Update()
    {
        if (Paladin.Util.Utility.onBack_check()){
			OnButtonBack();	
		}
    }
    
    public virtual void showPage(bool isShow)
    {
        helpPanel.gameObject.SetActive(isShow);
    }
    
    // callback event
    public virtual void OnButtonBack(GameObject gameObject)
    {
		// The button callback plays sound 1 before delegating, while the parameterless overload
		// called from Update plays no sound.
		ConstInstance.PlaySound(1);
        if (Debug.isDebugBuild)
        {
            Debug.Log("HelpHandler OnButtonBack()");
        }
        OnButtonBack();
    }
    
    public virtual void OnButtonBack()
    {
        showPage(false);
        mainMenuHandler.showPage(true);
    }
    
	
	
	public virtual void OnButtonMail(GameObject gameObject)
	{
		ConstInstance.PlaySound(0);		
		if (Debug.isDebugBuild) {
			Debug.Log("HelpHandler OnButtonMail()");
		}
		// Reads the third entry of MainMenuHandler.webURL, so that array needs at least three
		// elements.
		Application.OpenURL (MainMenuHandler.webURL[2]);		
		
		FlurryUtil.FlurryWebLink(MainMenuHandler.webURL[2]);
	}

	
	
    
    public virtual void Main() {
    }

}
