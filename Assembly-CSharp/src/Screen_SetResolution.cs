/*
 * Forces a 16:9 portrait-height resolution on phones and turns the Escape (Android back) key into
 * a double-press exit. Update times the gap between two key releases. A quick second press logs a
 * signed-in user out through LogOutApplication before quitting, or quits at once when no user id
 * is set.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Screen_SetResolution : MonoBehaviour {
    float timeStart = 0f;
    float timeD = 0f;
    float inCheck = 0f;

    //ui
    public Text idT;

    //check
    float startT = 0f;
    float outT = 0f;

    // driver gps
    public GameObject driverMenu_;

    // Use this for initialization
    void Start () {
        if (Application.platform == RuntimePlatform.Android) //16x9(cut)
        {
            // Height is derived from width; for example, 1080 wide gives 1080 * 16 / 9 = 1920 in
            // integer math.
            Screen.SetResolution(Screen.width, Screen.width * 16 / 9, true);
            Screen.orientation = ScreenOrientation.Portrait;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer) //16x9 
        {
            Screen.SetResolution(Screen.width, Screen.width * 16 / 9, true);            
        }
        else if (Application.platform == RuntimePlatform.WindowsPlayer)
        {
            // Windows builds keep their resolution and skip the timer reset, which the field
            // initializers already cover.
            return;
        }
        timeStart = 0f;
        inCheck = 0f;
    }

    /// <summary>
    /// 핸드폰 백기어 스위치
    /// </summary>
    void Update()
    {
        // timeD grows only after the first Escape sets timeStart to 1, so outT ends up as the
        // seconds between the two releases.
        timeD += Time.deltaTime * timeStart;
        
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            timeStart = 1f;
            inCheck += 1;
            if (inCheck == 1)
            {
                startT = timeD;
            }
            else if (inCheck == 2f)
            {
                outT = timeD;
            }
        }
        if (inCheck == 2)
        {// 타이머
            // A gap of 0.4 s quits, while a gap of 1 s only logs a message. In both cases all
            // timer state is reset below, so the next press starts a new pair.
            if (outT <= 0.6f)
            {
                if (DataClass.user_id != null)
                {
                    // driver logout place for gps
                    StartCoroutine(LogOutApplication());
                }
                else
                {
                    Application.Quit();
                }
            }
            else if (outT >= 0.61f)
            {
                Debug.Log("실패");
            }
            inCheck = 0f;
			startT = 0f;
			outT = 0f;
            timeStart = 0f;
            timeD = 0f;
        }
    }

    /// <summary>
    /// 어플리케이션 종료
    /// </summary>
    public void AppOff_ButtonSystem()
    {
        Application.Quit();
    }

    IEnumerator LogOutApplication()
    {
        // The driver GPS is stopped only when the driver menu is active in the hierarchy.
        if (driverMenu_.activeInHierarchy)
        {
            driverMenu_.GetComponent<DriverMenu>().DriverGPS_Stop();
        }
        string log_date = System.DateTime.Now.ToString("yyyy-MM-dd HH.mm.ss");

        WWWForm wwlogin = new WWWForm();
        wwlogin.AddField("user_id", DataClass.user_id);
        wwlogin.AddField("log_date", log_date);
        wwlogin.AddField("key", "logout");
        WWW ccurl = new WWW(DataClass.address + "/Login.php", wwlogin); //Login.php
        // Quit waits for the logout post to finish but does not check its result.
        yield return ccurl;
        Application.Quit();
    }
}
