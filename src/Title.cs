/*
 * Drives the title screen. Awake starts the plugin and its listeners, Start opens a plugin session
 * and builds the shared GUIStyle, and the first touch starts loading. Loading sets the gate to
 * menu, installs the EncryptedPlayerPrefs keys, runs GameVar.Load, waits a frame and fades to
 * MenuScene over 0.5 s. Pausing and resuming the app ends and restarts the plugin session.
 */
using UnityEngine;
using System.Collections;

public class Title : MonoBehaviour {
    public Font myFont;
    private bool loading;
    public TextMesh text;

    void Awake() {
        IgaworksUnityPluginAOS.InitPlugin();
        IgaworksUnityPluginAOS.Common.startApplication();
        IgaworksUnityPluginAOS.Common.setClientRewardEventListener();
        IgaworksUnityPluginAOS.Adpopcorn.setAdpopcornOfferwallEventListener();
    }

    void Start () {
	IgaworksUnityPluginAOS.Common.startSession();
        SetFont();
	text.text = "터치하세요.";
	}

    void Update() {
        for (int i = 0; i < Input.touchCount; i++) {
            Touch touch = Input.GetTouch(i);
            // loading ensures only the first touch counts; later touches, even in the same frame,
            // start nothing.
            if (touch.phase == TouchPhase.Began && !loading) {
                loading = true;
                StartCoroutine(LoadRoutine());
            }
        }
    }
	
	// 게임정보 불러오기
	IEnumerator LoadRoutine () {
        text.text = "게임 데이터를 불러오는 중입니다.";

        GameVar.mGate = "menu";

        // 게임데이터 복원 키 세팅
	SetEncryptedKey();

        yield return StartCoroutine(Load());
        yield return null;
        AutoFade.LoadLevel ("MenuScene", 0.5f, 0, Color.black);
    }
	
    IEnumerator Load() {
        GameVar.Load();
        yield return null;
    }
    void SetEncryptedKey() {
        EncryptedPlayerPrefs.keys = new string[5];
        EncryptedPlayerPrefs.keys[0] = "KEY_PLACEHOLDER_0";
        EncryptedPlayerPrefs.keys[1] = "KEY_PLACEHOLDER_1";
        EncryptedPlayerPrefs.keys[2] = "KEY_PLACEHOLDER_2";
        EncryptedPlayerPrefs.keys[3] = "KEY_PLACEHOLDER_3";
        EncryptedPlayerPrefs.keys[4] = "KEY_PLACEHOLDER_4";
    }

    // 폰트불러오기
    public void SetFont() {
        GameVar.DESERTOBJECT_Style = new GUIStyle();
        GameVar.DESERTOBJECT_Style.normal.textColor = Color.white;
        GameVar.DESERTOBJECT_Style.font = myFont;
        int Dpi = (int)(Screen.dpi);
        // The font size comes from the screen DPI, scaled against a base of 50 by
        // DisplayMetricsUtil.
        GameVar.DESERTOBJECT_Style.fontSize = DisplayMetricsUtil.setFontSizeForResolution(Dpi, 50);
    }
    void OnApplicationPause(bool pauseStatus) {
        if(pauseStatus){
        Debug.Log("go to Background");
	IgaworksUnityPluginAOS.Common.endSession();
        }else{
        Debug.Log("go to Foreground");
	IgaworksUnityPluginAOS.Common.startSession();
      }
    }
}
