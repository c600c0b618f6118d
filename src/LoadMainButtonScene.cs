using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class LoadMainButtonScene : MonoBehaviour
{
	
    public MusicObject musicScript;//bgm
    public float timeToPlayMusic=0.5f;//播放bgm的延遲
    
    
    public virtual void Awake()
    {
		
    }
    
    public virtual void Start()
    {
        //init 
		
		var addisplayTime=120*1000;
		
		
		if(ConstInstance.isFlurryInit==false)
		{
			ConstInstance.isFlurryInit=true;
			
			Dictionary<string,string> param = new Dictionary<string,string>();

			param.Add("Device",SystemInfo.deviceModel+"_"+SystemInfo.operatingSystem );	
			
			FlurryAndroid.setContinueSessionMillis (addisplayTime);

			#if UNITY_ANDROID && UNITY_EDITOR==false

			FlurryAndroid.onStartSession("YOUR_FLURRY_API_KEY", false, false,false);

			//page view for device infomation
			param.Add("Channel",ConstInstance.operatorChannel+"_"+ConstInstance.buildLocal );	
			
			FlurryAndroid.logEvent("BuildInfo",param);
						
		 	FlurryAndroid.onPageView ();

			#endif			
			
		}
		
       Application.LoadLevelAdditive(LevelLoadFade.GetSceneVersion("MainMenuButton"));
      	
		
    }
    
    public virtual void Update()
    {
        
    }
    
    public virtual void Main() {
    }
}
