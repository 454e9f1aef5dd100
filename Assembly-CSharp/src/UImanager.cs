/*
 * Runs the screen flow of one Unity canvas: login with optionally saved credentials, driver and
 * business-owner sign-up forms with two-level work-zone dropdowns, and the owner and driver menus.
 * Login, logout, ID lookup and sign-up each post a WWWForm to a server script under
 * DataClass.address from inside a coroutine, and a successful login copies the returned row into
 * static DataClass fields. Self-restarting watcher coroutines (DropdownRealCheck,
 * CeoDropdownRealCheck) sample the first zone dropdown across a frame to rebuild the second list
 * and snapshot the form text. Update recomputes the password match and the finish-button state
 * every frame. DataClass.AddEndButtonType, set when a form opens, tells Update, CheckID and the
 * submit path which form is active, and the idCheck, pwCheck and idCheckButton flags gate the
 * final submit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// MonoBehaviour whose public GameObject, Text, InputField and Dropdown fields must all be assigned
/// in the scene, because Start, Update and the button handlers dereference them without null
/// checks.
/// </summary>
public class UImanager : MonoBehaviour
{
    /// <summary>
    /// Header label at the top of the canvas; TopmenuText and the menu handlers overwrite it to
    /// name the current screen.
    /// </summary>
    public Text GreenText;
    /// <summary>
    /// Login panel; while it is active in the hierarchy, Update hides the back and logout buttons
    /// every frame, so nothing else can show them on the login screen.
    /// </summary>
    public GameObject login;
    /// <summary>
    /// Sign-up type chooser (shown by Login_BtnGroup(2)); add_v below is the container for the
    /// actual driver or owner form opened by AddSelect_BtnGroup.
    /// </summary>
    public GameObject add_s;
    public GameObject add_v;
    public GameObject ceomenu_;
    public GameObject ceomenu_menuBtn;
    public GameObject w_AddMenu_;
    public GameObject w_AddPage_;
    public GameObject select_addmode;
    public GameObject driverAddPage;
    public GameObject ceoAddPage;
    public GameObject w_worklist_menu;
    public GameObject w_addlist_menu;
    public GameObject w_addlist_drivers_info;
    public GameObject panelObj;

    /// <summary>
    /// Driver form zone pickers: the first chooses a region index, the second lists the sub-zones
    /// of that region; both are reset to index 9 whenever a form is opened or left.
    /// </summary>
    public Dropdown carStanding_1;
    public Dropdown carStanding_2;
    public Text add_user_section1;
    public Text add_user_section2;
    public GameObject driverAdd_EndButton;
    public GameObject ceoAdd_EndButton;
    public GameObject callSearchWindow;
    public GameObject companyHistorySearchWindow;

    /// <summary>
    /// First-level region labels, ten entries with an empty tenth; index i of a first-level
    /// dropdown selects carStn2_(i+1) in the two ...RealChang methods, so index 9 maps to
    /// carStn2_10.
    /// </summary>
    private string[] carStn1_text;
    private string[] carStn2_1;
    private string[] carStn2_2;
    private string[] carStn2_3;
    private string[] carStn2_4;
    private string[] carStn2_5;
    private string[] carStn2_6;
    private string[] carStn2_7;
    private string[] carStn2_8;
    private string[] carStn2_9;
    private string[] carStn2_10;

    /// <summary>
    /// Value of the active first-level dropdown sampled before and after a frame end by the watcher
    /// coroutines; the driver and owner watchers share these two fields.
    /// </summary>
    private int checkZone;
    private int AcheckZone;

    /// <summary>
    /// Form state flags: 0 means not checked or empty, 1 means passed, 2 means duplicate ID
    /// (idCheck) or password and confirmation differ (pwCheck); AddSelect_InputEndBtn needs both at
    /// 1.
    /// </summary>
    private int idCheck;
    private int pwCheck;

    /// <summary>
    /// Driver form inputs by index: 0 ID, 1 password, 2 password confirmation, 3 part, 4 name, 5
    /// phone, 6 car number, 7 car year; DropdownRealCheck and Update rely on this order.
    /// </summary>
    public InputField[] driverText;
    /// <summary>
    /// Owner form inputs by index: 0 ID, 1 password, 2 password confirmation, 3 name, 4 phone, 5
    /// address, 6 ceo_peo, 7 ceo_peono; CeoDropdownRealCheck and Update rely on this order.
    /// </summary>
    public InputField[] ceoText;
    public Text[] ceoDropdown;
    public InputField loginID;
    public InputField loginPW;

    /// <summary>
    /// Snapshot of the open sign-up form, copied from the inputs by the watcher coroutines on
    /// frames where the first dropdown did not change, and passed to the sign-up coroutines by
    /// AddSelect_InputEndBtn.
    /// </summary>
    private string user_id;
    private string user_pw;
    private string user_name;
    private string user_phone;
    private string user_carno;
    private string user_caryear;
    private string user_part;
    private string user_section;
    private string user_section1;
    private string user_section2;
    private string user_joindate;

    private string ceo_addr;
    private string ceo_peo;
    private string ceo_peono;
    private string ceo_workzon0;
    private string ceo_workzon1;

    public GameObject login_IDorPW;

    public GameObject driverAddHelp;
    public GameObject ceoAddHelp;
    public GameObject DriverIDCheck;
    public GameObject CeoIDCheck;

    public GameObject BackButton;

    /// <summary>
    /// Found by hierarchy path in Start rather than assigned in the scene; Start then deactivates
    /// it, and GameObject.Find cannot find inactive objects, so this cached reference is the only
    /// way back to it.
    /// </summary>
    private GameObject logOutButton;

    public GameObject DriverMenu_;
    public GameObject[] DriverTopMenuButtons;
    public GameObject[] driverInfoMenu_;



    public GameObject waitingPanel;

    public GameObject GPS_;

    public GameObject worklistScrollView;
    /// <summary>
    /// Last measured y position and height of the worklist scroll view, recorded by
    /// CeoMenuSelectButton and compared against the two layouts it applies (y -65 with height 1116,
    /// or y -140 with height 1000).
    /// </summary>
    private float viewpos;
    private float viewHeight;
    /// <summary>
    /// Set to 1 only when a CheckID reply reported the ID as free and non-blank;
    /// AddSelect_InputEndBtn checks it before anything else.
    /// </summary>
    private int idCheckButton;
    public GameObject errorIDCheckButtonImage;
    public Dropdown[] ceoWorkzonDropdown;
    public Text add_ceoWorkzon0Text;
    public Text add_ceoWorkzon1Text;
    public GameObject logout;
    public GameObject Addview_ViewportContent;
    /// <summary>
    /// Pause in seconds between CheckID server polls; CheckID sets it to 0.2 at the top of every
    /// loop pass.
    /// </summary>
    private float idcheck_coroutineDel;
    private float addPageWorkzonValuePoint1;
    private float addPageWorkzonValuePoint2;
    public Text fistMenyHelpText;

    public GameObject menuButton;
    /// <summary>
    /// Mirror of the auto-login toggle; Login_BtnGroup and StartToggleLogin re-read the toggle into
    /// it before using it.
    /// </summary>
    public bool auto;

    /// <summary>
    /// Option sources for the dropdowns: Zone_1 holds the first-level labels and Zone_2 the
    /// sub-zones of the currently chosen region; both are rebuilt in place rather than replaced.
    /// </summary>
    private List<string> Zone_1 = new List<string>();
    private List<string> Zone_2 = new List<string>();

    /// <summary>
    /// Restores saved credentials, closes the exit prompt, clears the check flags, builds the zone
    /// tables and forces the worklist scroll view to its default layout.
    /// </summary>
    private void Start()
    {
        StartToggleLogin();
        fistMenyHelpText.text = "상단의\n\n[콜 리스트]  [운송 이력]\n\n 클릭해주세요";
        if (logout.activeInHierarchy)
        {
            logout.SetActive(false);
        }
        idCheckButton = 0;
        pwCheck = 0;
        idCheck = 0;
        // This lookup must run while the logout button is still active, since GameObject.Find
        // skips inactive objects and the button is deactivated a few lines later.
        logOutButton = GameObject.Find("Canvas/Logout_Button");
        BackButton.SetActive(false);
        // Region tables; the order of carStn1_text must match the case order in DropdownRealChang
        // and CeoDropdownRealChang, or choosing a region would show another region's sub-zones.
        carStn1_text = new string[] // 작업지구 1번리스트(클릭)
        {
          "1.서울,경인",
          "2.부산,경남",
          "3.대구,경북",
          "4.대전,세종",
          "5.충남,충북",
          "6.강원",
          "7.광주,전남",
          "8.전북",
          "9.제주",
          ""
        };
        carStn2_1 = new string[] // 작업지구 1번(서울) 2번 리스트
        {
            "중심권 - 서울, 구리, 하남, 성남, 의왕, 과천, 광명, 부천",
            "북부권 - 연천, 포천, 양주, 동두천",
            "남양주권 - 남양주, 가평, 양평",
            "용인광주권 - 용인, 광주",
            "안양안산권 - 안양, 안산",
            "수원화성권 - 수원, 화성",
            "파주고양권 - 파주, 고양",
            "인천권 - 인천, 강화, 김포",
            "평택안성권 - 평택, 안성",
            "여주이천권 - 여주, 이천",
        };
        carStn2_2 = new string[] // 작업지구 2번(부산) 2번 리스트
        {
            "부산권 - 부산",
            "울산권 - 울산",
            "창원권 - 창원, 밀양, 함안, 의령, 창녕",
            "김해권 - 김해, 양산",
            "진주권 - 진주, 사천",
            "남해권 - 남해, 하동",
            "통영권 - 통영, 거제, 고성",
            "거창권 - 거창, 함양, 합천, 산청"
        };
        carStn2_3 = new string[] // 작업지구 3번(대구) 2번 리스트
        {
            "대구권 - 대구",
            "고령성주권 - 고령, 성주",
            "경산영천청도권 - 경산, 영천, 청도",
            "서부권 - 구미, 김천, 군위, 칠곡",
            "동부권 - 포항, 경주",
            " 북중권 - 청송, 영덕, 봉화",
            "북서권 - 영주, 예천, 문경, 상주",
            "북동울릉권 - 영양, 울진, 울릉"
        };
        carStn2_4 = new string[] // 작업지구 4번(대전) 2번 리스트
        {
            "대전세종 - 대전, 세종",
            "논산계룡 - 계룡, 논산, 공주, 금산",
            "천안아산 - 천안, 아산",
            "서부권 - 부여, 보령, 서천, 청양",
            "북서권 - 당진, 서산, 태안, 홍성, 예산"
        };
        carStn2_5 = new string[] // 작업지구 5번(충남,충북) 2번 리스트
        {
            "청주권 - 청주, 청원군",
            "충주권 - 충주, 괴산",
            "중부권 - 음성, 진천, 증평",
            "북부권 - 제천, 단양",
            "남부권 - 보은, 영동, 옥천"
        };
        carStn2_6 = new string[] // 작업지구 6번(강원) 2번 리스트
        {
            "춘천권 - 춘천",
            "철원권 - 철원, 양구, 인제, 화천",
            "홍청횡성 - 홍천, 횡성",
            "원주권 - 원주",
            "속초권 - 속초, 고성, 양양",
            "강릉권 - 강릉",
            "동해권 - 동해",
            "삼척권 - 삼척",
            "평창정선권 - 평창, 정선",
            "태백영월권 - 태백, 영월"
        };
        carStn2_7 = new string[] // 작업지구 7번(광주,전남) 2번 리스트
        {
            "광주권 - 광주, 담양, 장성, 화순, 나주",
            "영광함평권 - 영광, 함평",
            "목포권 - 목포, 무안, 신안, 삼호",
            "강진해남권 - 강진, 해남, 장흥, 보성, 진도, 완도, 영암",
            "순천권 - 순천, 여수, 광양",
            "고흥곡성권 - 고흥, 곡성, 구례"
        };
        carStn2_8 = new string[] // 작업지구 8번(전북) 2번 리스트
        {
            "북부권 - 전주, 익산, 김제, 완주",
            "서부권 - 군산, 부안, 고창, 정읍",
            "남부권 - 남원, 임실, 순창",
            "동부권 - 무주, 진안, 장수"
        };
        carStn2_9 = new string[] // 작업지구 9번(제주) 2번 리스트
        {
            "제주권 - 제주",
            "서귀포권 - 서귀포",
        };
        // Single empty entry used for first-level index 9, the empty last region label, so the
        // second dropdown still gets one option.
        carStn2_10 = new string[] { "" }; // 전국권 선택시 하위2번 리스트
        GreenText.text = "Remi-Call";
        logOutButton.SetActive(false);
        // viewpos and viewHeight are still 0 on the first Start, so both tests pass and the scroll
        // view is always moved to (5, -65) and sized 710 by 1116 at startup.
        if (viewpos != -65)
        {
            worklistScrollView.GetComponent<RectTransform>().localPosition = new Vector3(5, -65, 0);
        }
        if (viewHeight != 1116)
            worklistScrollView.GetComponent<RectTransform>().sizeDelta = new Vector3(710, 1116);
    }
    /// <summary>
    /// Rebuilds the zone tables and resets all four zone dropdowns to index 9 with no options, then
    /// seeds Zone_1 with every region label and Zone_2 with the first region's sub-zones;
    /// AddSelect_BtnGroup calls it before CeoAddDropdown or DriverAddDropdown copy those lists into
    /// options.
    /// </summary>
    private void ReStartWorkZonName()
    {
        carStn1_text = new string[] // 작업지구 1번리스트(클릭)
        {
          "1.서울,경인",
          "2.부산,경남",
          "3.대구,경북",
          "4.대전,세종",
          "5.충남,충북",
          "6.강원",
          "7.광주,전남",
          "8.전북",
          "9.제주",
          ""
        };
        carStn2_1 = new string[] // 작업지구 1번(서울) 2번 리스트
        {
            "중심권 - 서울, 구리, 하남, 성남, 의왕, 과천, 광명, 부천",
            "북부권 - 연천, 포천, 양주, 동두천",
            "남양주권 - 남양주, 가평, 양평",
            "용인광주권 - 용인, 광주",
            "안양안산권 - 안양, 안산",
            "수원화성권 - 수원, 화성",
            "파주고양권 - 파주, 고양",
            "인천권 - 인천, 강화, 김포",
            "평택안성권 - 평택, 안성",
            "여주이천권 - 여주, 이천",
        };
        carStn2_2 = new string[] // 작업지구 2번(부산) 2번 리스트
        {
            "부산권 - 부산",
            "울산권 - 울산",
            "창원권 - 창원, 밀양, 함안, 의령, 창녕",
            "김해권 - 김해, 양산",
            "진주권 - 진주, 사천",
            "남해권 - 남해, 하동",
            "통영권 - 통영, 거제, 고성",
            "거창권 - 거창, 함양, 합천, 산청"
        };
        carStn2_3 = new string[] // 작업지구 3번(대구) 2번 리스트
        {
            "대구권 - 대구",
            "고령성주권 - 고령, 성주",
            "경산영천청도권 - 경산, 영천, 청도",
            "서부권 - 구미, 김천, 군위, 칠곡",
            "동부권 - 포항, 경주",
            " 북중권 - 청송, 영덕, 봉화",
            "북서권 - 영주, 예천, 문경, 상주",
            "북동울릉권 - 영양, 울진, 울릉"
        };
        carStn2_4 = new string[] // 작업지구 4번(대전) 2번 리스트
        {
            "대전세종 - 대전, 세종",
            "논산계룡 - 계룡, 논산, 공주, 금산",
            "천안아산 - 천안, 아산",
            "서부권 - 부여, 보령, 서천, 청양",
            "북서권 - 당진, 서산, 태안, 홍성, 예산"
        };
        carStn2_5 = new string[] // 작업지구 5번(충남,충북) 2번 리스트
        {
            "청주권 - 청주, 청원군",
            "충주권 - 충주, 괴산",
            "중부권 - 음성, 진천, 증평",
            "북부권 - 제천, 단양",
            "남부권 - 보은, 영동, 옥천"
        };
        carStn2_6 = new string[] // 작업지구 6번(강원) 2번 리스트
        {
            "춘천권 - 춘천",
            "철원권 - 철원, 양구, 인제, 화천",
            "홍청횡성 - 홍천, 횡성",
            "원주권 - 원주",
            "속초권 - 속초, 고성, 양양",
            "강릉권 - 강릉",
            "동해권 - 동해",
            "삼척권 - 삼척",
            "평창정선권 - 평창, 정선",
            "태백영월권 - 태백, 영월"
        };
        carStn2_7 = new string[] // 작업지구 7번(광주,전남) 2번 리스트
        {
            "광주권 - 광주, 담양, 장성, 화순, 나주",
            "영광함평권 - 영광, 함평",
            "목포권 - 목포, 무안, 신안, 삼호",
            "강진해남권 - 강진, 해남, 장흥, 보성, 진도, 완도, 영암",
            "순천권 - 순천, 여수, 광양",
            "고흥곡성권 - 고흥, 곡성, 구례"
        };
        carStn2_8 = new string[] // 작업지구 8번(전북) 2번 리스트
        {
            "북부권 - 전주, 익산, 김제, 완주",
            "서부권 - 군산, 부안, 고창, 정읍",
            "남부권 - 남원, 임실, 순창",
            "동부권 - 무주, 진안, 장수"
        };
        carStn2_9 = new string[] // 작업지구 9번(제주) 2번 리스트
        {
            "제주권 - 제주",
            "서귀포권 - 서귀포",
        };
        carStn2_10 = new string[] { "" }; // 전국권 선택시 하위2번 리스트
        
        // Clearing first keeps repeated sign-up openings from appending the same labels again,
        // since the Zone lists persist for the life of the component.
        Zone_1.Clear();
        Zone_2.Clear();

        carStanding_1.value = 9;
        carStanding_2.value = 9;
        ceoWorkzonDropdown[0].value = 9;
        ceoWorkzonDropdown[1].value = 9;
        // Baseline for the watcher comparison; the watchers overwrite checkZone on their first
        // pass, so this matters only until then.
        checkZone = 9;
        AcheckZone = 9;
        carStanding_1.options.Clear();
        carStanding_2.options.Clear();
        ceoWorkzonDropdown[0].options.Clear();
        ceoWorkzonDropdown[1].options.Clear();
        for (int i = 0; i < carStn1_text.Length; i++)
        {
            Zone_1.Add(carStn1_text[i]);
        }
        for (int i = 0; i < carStn2_1.Length; i++)
        {
            Zone_2.Add(carStn2_1[i]);
        }
    }

    /// <summary>
    /// Sets the header label to the given text.
    /// </summary>
    private void TopmenuText(string i)
    {
        GreenText.text = i;
    }

    public void WorkZonSetting()
    {
        int value = ceoWorkzonDropdown[0].value;
    }

    /// <summary>
    /// Every frame: keeps the login screen free of back and logout buttons, recomputes pwCheck and
    /// the help text for whichever form AddEndButtonType names, and recomputes whether each finish
    /// button is visible.
    /// </summary>
    private void Update()
    {
        if (login.activeInHierarchy)
        {
            BackButton.SetActive(false);
            logOutButton.SetActive(false);
        }

        // Example: password "abc" with confirmation "abc" gives pwCheck 1 and the match message;
        // confirmation "ab" gives pwCheck 2 and the red mismatch message; an empty password gives
        // pwCheck 0 and leaves the help text as it was. With AddEndButtonType neither 1 nor 2,
        // pwCheck is not touched.
        if (DataClass.AddEndButtonType == 1)
        {
            if (driverText[1].text != "")
            {
                if (driverText[1].text == driverText[2].text)
                {
                    pwCheck = 1;
                    driverAddHelp.GetComponent<Text>().text = "비밀번호 와 확인 이 일치함.";
                }
                else
                {
                    pwCheck = 2;
                    driverAddHelp.GetComponent<Text>().text = "<color='red'>[비밀번호]와 [비밀번호 확인] 이 일치하지 않습니다.</color>";
                }
            }
            else
            {
                pwCheck = 0;
            }
        }
        else if (DataClass.AddEndButtonType == 2)
        {
            if (ceoText[1].text != "")
            {
                if (ceoText[1].text == ceoText[2].text)
                {
                    pwCheck = 1;
                    ceoAddHelp.GetComponent<Text>().text = "비밀번호 와 확인 이 일치함.";
                }
                else
                {
                    pwCheck = 2;
                    ceoAddHelp.GetComponent<Text>().text = "<color='red'>[비밀번호]와 [비밀번호 확인] 이 일치하지 않습니다.</color>";
                }
            }
            else
            {
                pwCheck = 0;
            }
        }

        // These tests use the snapshot fields filled by the watcher coroutines and the zone label
        // texts, and run every frame, so they override any SetActive(true) a watcher made earlier
        // in the same frame.
        if (user_id != "" && user_carno != "" && user_pw != "" && user_name != "" && user_phone != "" && add_user_section1.text != "" && add_user_section2.text != "" && user_caryear != "")
        {
            driverAdd_EndButton.SetActive(true);
        }
        else
            driverAdd_EndButton.SetActive(false);
        if (user_id != "" && user_pw != "" && user_name != "" && user_phone != "" && ceo_addr != "" && ceo_peo != "" && ceo_peono != "" && add_ceoWorkzon0Text.text != "" && add_ceoWorkzon1Text.text != "")
        {
            ceoAdd_EndButton.SetActive(true);
        }
        else
            ceoAdd_EndButton.SetActive(false);
    }
    /// <summary>
    /// Shows the confirmation panel; only case 0 sets its question text, and any other value shows
    /// the panel with whatever text it already has.
    /// </summary>
    public void Open_HelpQuestionPanel(int i)
    {
        logout.SetActive(true);

        switch (i)
        {
            case 0:
                logout.GetComponentInChildren<Text>().text = "Remi-Call을 \n 종료하시겠습니까?";
                break;
        }
    }
    /// <summary>
    /// Answer from the confirmation panel: 1 asks the Screen_SetResolution component on the object
    /// named Main Camera to run its app-off routine; 2 does nothing here.
    /// </summary>
    public void HelpQuestionPanel_Start(int i)
    {
        switch (i)
        {
            case 1:
                GameObject.Find("Main Camera").GetComponent<Screen_SetResolution>().AppOff_ButtonSystem();
                break;
            case 2:
                break;
        }
    }
    /// <summary>
    /// Returns to the login screen from anywhere: hides every menu, clears the dropdown options and
    /// both forms, stops the sign-up watchers, resets the check flags, posts a logout if a user was
    /// logged in, stops the info menu and reloads saved credentials.
    /// </summary>
    public void BackLogin_()
    {
        TopmenuText("Remi-Call");
        login.SetActive(true);
        add_s.SetActive(false);
        add_v.SetActive(false);

        carStanding_1.options.Clear();
        carStanding_2.options.Clear();
        ceoWorkzonDropdown[0].options.Clear();
        ceoWorkzonDropdown[1].options.Clear();

        ceomenu_menuBtn.SetActive(false);
        w_AddMenu_.SetActive(false);
        ceomenu_.SetActive(false);

        w_worklist_menu.SetActive(false);
        
        for (int i = 0; i < ceoText.Length; i++)
        {
            ceoText[i].text = "";
        }
        // StopCoroutine with a string stops only coroutines started with the string overload,
        // which is how AddSelect_BtnGroup and the watchers themselves start these two.
        StopCoroutine("CeoDropdownRealCheck");
        StopCoroutine("DropdownRealCheck");
        for (int i = 0; i < driverText.Length; i++)
        {
            driverText[i].text = "";
        }
        // Value 9 is set after the options were cleared above, matching the reset used by
        // AddEndReset and BackButton_System.
        carStanding_1.value = 9;
        carStanding_2.value = 9;
        ceoWorkzonDropdown[0].value = 9;
        ceoWorkzonDropdown[1].value = 9;
        add_user_section1.text = "";
        add_user_section2.text = "";
        add_ceoWorkzon0Text.text = "";
        add_ceoWorkzon1Text.text = "";

        idCheck = 0;
        pwCheck = 0;

        DriverIDCheck.GetComponent<Text>().text = "";
        CeoIDCheck.GetComponent<Text>().text = "";

        login.SetActive(true);
        add_s.SetActive(false);
        add_v.SetActive(false);
        ceomenu_menuBtn.SetActive(false);

        DriverMenu_.SetActive(false);
        for (int i = 0; i < driverInfoMenu_.Length; i++)
        {
            driverInfoMenu_[i].SetActive(false);
        }
        // DataClass.user_id is filled by StartLogin; it is not cleared here, so a later
        // back-to-login posts a logout for the same user again.
        if (DataClass.user_id != null)
        {
            StartCoroutine("LogOutApplication_back");
        }
        GameObject.Find("InfoMenuManager").GetComponent<InfoMenu_UI>().InfoMenu_Stop();
        menuButton.SetActive(false);
        // Refills the ID and password inputs if both keys are saved, so the next login tap reuses
        // them.
        StartToggleLogin();
    }

    /// <summary>
    /// Posts user_id, the current local time and key "logout" to the login script, waits for the
    /// reply without reading it, then hides the logout button. The time format uses dots, so
    /// 14:05:09 is sent as 14.05.09.
    /// </summary>
    private IEnumerator LogOutApplication_back()
    {
        string log_date = DateTime.Now.ToString("yyyy-MM-dd HH.mm.ss");
        WWWForm wwlogin = new WWWForm();
        wwlogin.AddField("user_id", DataClass.user_id);
        wwlogin.AddField("log_date", log_date);
        wwlogin.AddField("key","logout");

        WWW ccurl = new WWW(DataClass.address + "/Login.php", wwlogin);
        yield return ccurl;
        logOutButton.SetActive(false);
    }
    /// <summary>
    /// Button 1 logs in, applying the auto-login toggle to the saved keys first; button 2 leaves
    /// the login panel for the sign-up type chooser.
    /// </summary>
    public void Login_BtnGroup(int i)
    {
        auto = GameObject.Find("Canvas/Login_/Toggle").GetComponent<Toggle>().isOn;

        if (i == 1)
        {
            // With the toggle on: no saved keys saves and logs in; both keys saved are deleted,
            // rewritten from the inputs, and the login runs. If exactly one of the two keys
            // exists, neither branch matches and no login starts.
            if (auto)
            {

                if (!PlayerPrefs.HasKey("ID") && !PlayerPrefs.HasKey("PW"))
                {
                    SaveLoginData();
                }
                else if (PlayerPrefs.HasKey("ID") && PlayerPrefs.HasKey("PW"))
                {
                    PlayerPrefs.DeleteKey("ID");
                    PlayerPrefs.DeleteKey("PW");
                    SaveLoginData();
                }
            }
            else if (!auto)
            {
                PlayerPrefs.DeleteKey("ID");
                PlayerPrefs.DeleteKey("PW");
                LoginFinishing();
            }
        }
        else if (i == 2)
        {
            login.SetActive(false);
            add_s.SetActive(true);

            // activeInHierarchy is true only if add_s and all its parents are active, so the
            // header and logout button change only when the chooser is really visible.
            if (add_s.activeInHierarchy)
            {
                TopmenuText("회원 가입");
                logOutButton.SetActive(true);
            }
            login_IDorPW.SetActive(false);
        }
    }

    /// <summary>
    /// Starts the login request with the current input text; the result is handled inside
    /// StartLogin, not here.
    /// </summary>
    private void LoginFinishing()
    {
        StartCoroutine(StartLogin(DataClass.address, loginID.text, loginPW.text));
        logOutButton.SetActive(true);
        login_IDorPW.SetActive(false);
    }
    /// <summary>
    /// Flips the auto field opposite to the toggle's current state; Login_BtnGroup and
    /// StartToggleLogin read the toggle again before using auto, so this value lasts only until
    /// then.
    /// </summary>
    public void AutonToggleCheck()
    {
        auto = GameObject.Find("Canvas/Login_/Toggle").GetComponent<Toggle>().isOn;

        if (!auto)
        {
            auto = true;
        }
        else if (auto)
        {
            auto = false;
        }
    }
    /// <summary>
    /// Reads the toggle, then, if both ID and PW keys exist, refills the inputs and turns the
    /// toggle on; it does not start a login itself.
    /// </summary>
    private void StartToggleLogin()
    {
        auto = GameObject.Find("Canvas/Login_/Toggle").GetComponent<Toggle>().isOn;
        try
        {
            if (PlayerPrefs.HasKey("ID") && PlayerPrefs.HasKey("PW"))
            {
                auto = true;
                GetLoginData();
            }
        }
        catch (System.InvalidCastException e)
        {
            Debug.Log(e);
        }
    }
    /// <summary>
    /// Writes the current ID and password inputs to PlayerPrefs under "ID" and "PW", then logs in
    /// with them.
    /// </summary>
    private void SaveLoginData()
    {
        PlayerPrefs.SetString("ID", loginID.text);
        PlayerPrefs.SetString("PW", loginPW.text);
        LoginFinishing();
    }
    /// <summary>
    /// Copies the saved ID and password into the inputs and forces the auto-login toggle on to
    /// match.
    /// </summary>
    private void GetLoginData()
    {
        loginID.text = PlayerPrefs.GetString("ID");
        loginPW.text = PlayerPrefs.GetString("PW");
        GameObject.Find("Canvas/Login_/Toggle").GetComponent<Toggle>().isOn = true;
    }

    /// <summary>
    /// Two-step login. The "logincheck" request returns rows whose user_login field says whether
    /// the account is already connected; only if that is not "1" does the "login" request fetch the
    /// user rows, whose first row fills DataClass and whose ceo_addr decides owner or driver menu.
    /// </summary>
    public IEnumerator StartLogin(string address, string idText, string pwText)
    {
        List<string> u_id = new List<string>();
        List<string> u_name = new List<string>();
        List<string> u_phone = new List<string>();
        List<string> c_addr = new List<string>();
        List<string> c_peo = new List<string>();
        List<string> c_peono = new List<string>();
        List<string> u_carno = new List<string>();
        List<string> u_caryear = new List<string>();
        List<string> u_part = new List<string>();
        List<string> u_sec = new List<string>();
        List<string> u_sec1 = new List<string>();
        List<string> u_sec2 = new List<string>();
        List<string> u_state = new List<string>();
        List<string> user_login = new List<string>();

        WWWForm clogin = new WWWForm();
        clogin.AddField("user_id", idText);
        clogin.AddField("user_pw", pwText);
        clogin.AddField("key", "logincheck");

        WWW c_url = new WWW(address + "/Login.php", clogin);
        yield return c_url;
        // The server answers the literal text "false" for no match; anything else is parsed as a
        // JSON array.
        if (c_url.text != "false")
        {
            IList c_dict = (IList)Json.Deserialize(c_url.text);
            if (c_dict != null)
            {
                foreach (IDictionary temp in c_dict)
                {
                    user_login.Add((string)temp["user_login"]);
                }
                // The appended "0" makes index 0 exist even for an empty array: reply "[]" yields
                // ["0"] and the login continues, while a first row with user_login "1" yields the
                // already-connected message.
                user_login.Add("0");
                if (user_login[0] != "1") //로그인 여부확인
                {
                    // The error text is set in advance but login_IDorPW is only made visible on
                    // the failure paths below, so a successful login never shows it.
                    login_IDorPW.GetComponent<Text>().text = "아이디 또는 비밀번호 틀림";

                    string log_date = DateTime.Now.ToString("yyyy-MM-dd HH.mm.ss");
                    WWWForm wwlogin = new WWWForm();
                    wwlogin.AddField("user_id", idText);
                    wwlogin.AddField("log_date", log_date);
                    wwlogin.AddField("user_pw", pwText);
                    wwlogin.AddField("key", "login");

                    WWW l_url = new WWW(address + "/Login.php", wwlogin);
                    yield return l_url;

                    if (l_url.text != "false")
                    {
                        IList l_dict = (IList)Json.Deserialize(l_url.text);
                        if (l_dict != null)
                        {
                            // Each value is cast to string, so every listed key must hold a JSON
                            // string or null; a JSON number or bool here would throw
                            // InvalidCastException and end the coroutine.
                            foreach (IDictionary temp in l_dict)
                            {
                                u_id.Add((string)temp["user_id"]);
                                u_name.Add((string)temp["user_name"]);
                                u_phone.Add((string)temp["user_phone"]);
                                c_addr.Add((string)temp["ceo_addr"]);
                                c_peo.Add((string)temp["ceo_peo"]);
                                c_peono.Add((string)temp["ceo_peono"]);
                                u_carno.Add((string)temp["user_carno"]);
                                u_caryear.Add((string)temp["user_caryear"]);
                                u_part.Add((string)temp["user_part"]);
                                u_sec.Add((string)temp["user_sec"]);
                                u_sec1.Add((string)temp["user_sec1"]);
                                u_sec2.Add((string)temp["user_sec2"]);
                                u_state.Add((string)temp["user_state"]);
                            }
                        }
                        // No rows means the credentials did not match; the error label is shown
                        // and nothing in DataClass changes.
                        if (u_id.Count == 0)
                        {
                            login_IDorPW.SetActive(true);
                            yield break;
                        }
                        // Only the first returned row is copied into DataClass; the login time is
                        // taken from the device clock, not the server.
                        DataClass.user_id = u_id[0];
                        DataClass.user_name = u_name[0];
                        DataClass.user_phone = u_phone[0];
                        DataClass.ceo_addr = c_addr[0];
                        DataClass.ceo_peo = c_peo[0];
                        DataClass.ceo_peono = c_peono[0];
                        DataClass.user_carno = u_carno[0];
                        DataClass.user_caryear = u_caryear[0];
                        DataClass.user_part = u_part[0];
                        DataClass.user_sec0 = u_sec[0];
                        DataClass.user_sec1 = u_sec1[0];
                        DataClass.user_sec2 = u_sec2[0];
                        DataClass.user_state = u_state[0];
                        DataClass.user_login = DateTime.Now.ToString("yyyy-MM-dd HH.mm.ss");

                        // A non-null ceo_addr opens the owner menu; a null one opens the driver
                        // menu and starts GPS. With several rows, each row reapplies its branch
                        // and the last row's role decides the final screen.
                        for (int i = 0; i < c_addr.Count; i++)
                        {
                            if (c_addr[i] != null) // ceo 로그인
                            {
                                login.SetActive(false);
                                add_s.SetActive(false);
                                add_v.SetActive(false);
                                w_AddMenu_.SetActive(false);
                                ceomenu_.SetActive(true);

                                DriverMenu_.SetActive(false);
                                ceomenu_menuBtn.SetActive(true);
                                GreenText.text = "사업자 메뉴";
                                loginID.text = "";
                                loginPW.text = "";
                                logOutButton.SetActive(true);
                                menuButton.SetActive(true);
                            }
                            else if (c_addr[i] == null) // driver 로그인
                            {
                                GreenText.text = "운송자 메뉴";
                                login.SetActive(false);
                                add_s.SetActive(false);
                                add_v.SetActive(false);
                                w_AddMenu_.SetActive(false);
                                ceomenu_.SetActive(false);

                                DriverMenu_.SetActive(true);
                                loginID.text = "";
                                loginPW.text = "";
                                logOutButton.SetActive(true);
                                DriverTopMenuButtons[0].GetComponent<Image>().color = new Color(1, 1, 1, 1);
                                DriverTopMenuButtons[1].GetComponent<Image>().color = new Color(1, 1, 1, 1);
                                // The driver menu was activated just above, which this lookup
                                // needs because GameObject.Find does not see inactive objects.
                                GameObject.Find("Canvas/DriverMenu_").GetComponent<DriverMenu>().DriverGPS_Start();
                                menuButton.SetActive(true);
                            }
                        }
                    }
                    else if (l_url.text == "false")
                    {
                        login_IDorPW.SetActive(true);
                    }
                }
                else if (user_login[0] == "1")
                {
                    login_IDorPW.SetActive(true);
                    login_IDorPW.GetComponent<Text>().text = "접속중인 ID 입니다.";
                }
            }
            else if (c_dict == null)
                {
                    login_IDorPW.GetComponent<Text>().text = "아이디 또는 비밀번호 틀림";
                    login_IDorPW.SetActive(true);
                }
        }
    }

    /// <summary>
    /// Opens sign-up form 1 (driver) or 2 (owner): resets the scroll content, reloads the zone
    /// tables, clears messages, flags and the chosen form's inputs, fills its dropdowns, starts its
    /// watcher and records the form type. Any other value only shows add_v and the back button.
    /// </summary>
    public void AddSelect_BtnGroup(int i)
    {
        Addview_ViewportContent.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
        if (i == 1 || i == 2)
        {
            ReStartWorkZonName();
        }
        DriverIDCheck.GetComponent<Text>().text = "";
        CeoIDCheck.GetComponent<Text>().text = "";

        driverAddHelp.GetComponent<Text>().text = "";
        ceoAddHelp.GetComponent<Text>().text = "";

        idCheck = 0;
        login.SetActive(false);
        add_s.SetActive(false);
        add_v.SetActive(true);
        logOutButton.SetActive(false);
        if (i == 1)
        {
            for (int x = 0; x < driverText.Length; x++)
            {
                driverText[x].text = "";
            }
        }
        else if (i == 2)
        {
            for (int x = 0; x < ceoText.Length; x++)
            {
                ceoText[x].text = "";
            }
        }

        DriverIDCheck.SetActive(false);
        CeoIDCheck.SetActive(false);
        BackButton.SetActive(true);
        switch (i)
        {
            case 1: // 운전자 회원가입 버튼
                driverAddPage.SetActive(true);
                ceoAddPage.SetActive(false);
                driverAdd_EndButton.SetActive(false);
                DriverAddDropdown();
                // Started by name so that StopCoroutine("DropdownRealCheck") in AddMemberInfo,
                // BackLogin_ and BackButton_System can stop it.
                StartCoroutine("DropdownRealCheck");
                // Update, CheckID and the submit path read this value to know which form's inputs
                // to use.
                DataClass.AddEndButtonType = 1;
                BackButton.SetActive(true);
                break;
            case 2: // 사업자 회원가입 버튼
                driverAddPage.SetActive(false);
                ceoAddPage.SetActive(true);
                ceoAdd_EndButton.SetActive(false);
                CeoAddDropdown();
                StartCoroutine("CeoDropdownRealCheck");
                DataClass.AddEndButtonType = 2;
                BackButton.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Copies Zone_1 and Zone_2 into the owner form's two dropdowns; it depends on
    /// ReStartWorkZonName having just filled those lists.
    /// </summary>
    private void CeoAddDropdown()
    {
        ceoWorkzonDropdown[0].options.Clear();
        ceoWorkzonDropdown[1].options.Clear();
        for (int i = 0; i < Zone_1.Count; i++)
        {
            ceoWorkzonDropdown[0].options.Add(new Dropdown.OptionData(Zone_1[i]));
        }

        for (int i = 0; i < Zone_2.Count; i++)
        {
            ceoWorkzonDropdown[1].options.Add(new Dropdown.OptionData(Zone_2[i]));
        }
    }

    /// <summary>
    /// Owner form watcher: samples the first dropdown, waits for the end of the frame and samples
    /// again. A change rebuilds the second list for the new region; otherwise the form inputs are
    /// copied to the snapshot fields and the finish button is shown if all are filled. It then
    /// starts a fresh copy of itself by name, so it runs once per frame until stopped by name.
    /// </summary>
    public IEnumerator CeoDropdownRealCheck()
    {
        checkZone = ceoWorkzonDropdown[0].value;
        yield return new WaitForEndOfFrame();
        AcheckZone = ceoWorkzonDropdown[0].value;

        if (checkZone != AcheckZone)
        {
            checkZone = AcheckZone;
            CeoDropdownRealChang(checkZone);
        }
        else
        {
            // ceoText[2], the password confirmation, is not copied; Update compares it with the
            // password directly.
            user_id = ceoText[0].text;
            user_pw = ceoText[1].text;
            user_name = ceoText[3].text;
            user_phone = ceoText[4].text;
            ceo_addr = ceoText[5].text;
            ceo_peo = ceoText[6].text;
            ceo_peono = ceoText[7].text;
            ceo_workzon0 = add_ceoWorkzon0Text.text;
            ceo_workzon1 = add_ceoWorkzon1Text.text;
            if (user_id != "" && user_pw != "" && user_name != "" && user_phone != "" && ceo_addr != "" && ceo_peo != "" && ceo_peono != "" && ceo_workzon0 != "" && ceo_workzon1 != "")
            {
                ceoAdd_EndButton.SetActive(true);
            }
        }
        // The new copy starts running at once up to its first yield, so there is no gap frame
        // between checks.
        StartCoroutine("CeoDropdownRealCheck");
    }

    /// <summary>
    /// Rebuilds Zone_2 for region index i and refills the options of both second-level dropdowns,
    /// owner and driver, from it. Example: i = 6 selects carStn2_7, giving six options. A value
    /// outside 0 to 9 leaves carStn2 null and the loop below throws.
    /// </summary>
    private void CeoDropdownRealChang(int i)
    {
        Zone_2.Clear();
        // The second-level selection is reset before its options are replaced, so a sub-zone index
        // from the old region is not carried into the new list.
        ceoWorkzonDropdown[1].value = 9;
        carStanding_2.options.Clear();
        ceoWorkzonDropdown[1].options.Clear();
        string[] carStn2 = null;

        switch (i)
        {
            case 0:
                carStn2 = carStn2_1;
                break;
            case 1:
                carStn2 = carStn2_2;
                break;
            case 2:
                carStn2 = carStn2_3;
                break;
            case 3:
                carStn2 = carStn2_4;
                break;
            case 4:
                carStn2 = carStn2_5;
                break;
            case 5:
                carStn2 = carStn2_6;
                break;
            case 6:
                carStn2 = carStn2_7;
                break;
            case 7:
                carStn2 = carStn2_8;
                break;
            case 8:
                carStn2 = carStn2_9;
                break;
            case 9:
                carStn2 = carStn2_10;
                break;
        }
        for (int x = 0; x < carStn2.Length; x++)
        {
            Zone_2.Add(carStn2[x]);
        }
        for (int x = 0; x < Zone_2.Count; x++)
        {
            carStanding_2.options.Add(new Dropdown.OptionData(Zone_2[x]));
            ceoWorkzonDropdown[1].options.Add(new Dropdown.OptionData(Zone_2[x]));
        }
    }

    /// <summary>
    /// Copies Zone_1 and Zone_2 into the driver form's two dropdowns; like CeoAddDropdown it relies
    /// on ReStartWorkZonName having run first.
    /// </summary>
    private void DriverAddDropdown()
    {
        carStanding_1.options.Clear();
        carStanding_2.options.Clear();
        for (int i = 0; i < Zone_1.Count; i++)
        {
            carStanding_1.options.Add(new Dropdown.OptionData(Zone_1[i]));
        }
        for (int i = 0; i < Zone_2.Count; i++)
        {
            carStanding_2.options.Add(new Dropdown.OptionData(Zone_2[i]));
        }
    }

    /// <summary>
    /// Driver form watcher with the same frame-sampling and self-restarting loop as
    /// CeoDropdownRealCheck, reading carStanding_1 and the driver inputs instead; it shares
    /// checkZone and AcheckZone with the owner watcher.
    /// </summary>
    public IEnumerator DropdownRealCheck()
    {
        checkZone = carStanding_1.value;
        yield return new WaitForEndOfFrame();
        AcheckZone = carStanding_1.value;

        if (checkZone != AcheckZone)
        {
            checkZone = AcheckZone;
            DropdownRealChang(checkZone);
        }
        else
        {
            // Index 2 (confirmation) is skipped here because Update compares it; user_part comes
            // from index 3, before the name at index 4.
            user_id = driverText[0].text;
            user_pw = driverText[1].text;
            user_name = driverText[4].text;
            user_phone = driverText[5].text;
            user_carno = driverText[6].text;
            user_caryear = driverText[7].text;
            user_part = driverText[3].text;
            user_section1 = add_user_section1.text;
            user_section2 = add_user_section2.text;
            if (user_id != "" && user_carno != "" && user_pw != "" && user_name != "" && user_phone != "" && add_user_section1.text != "" && add_user_section2.text != "" && user_caryear != "")
            {
                driverAdd_EndButton.SetActive(true);
            }
        }
        StartCoroutine("DropdownRealCheck");
    }

    /// <summary>
    /// Driver-side twin of CeoDropdownRealChang with the same index-to-table mapping; it resets
    /// carStanding_2 instead of the owner second dropdown but refills both second-level option
    /// lists. Example: i = 8 selects carStn2_9, giving two options.
    /// </summary>
    private void DropdownRealChang(int i)
    {
        Zone_2.Clear();
        carStanding_2.value = 9;
        carStanding_2.options.Clear();
        ceoWorkzonDropdown[1].options.Clear();
        string[] carStn2 = null;

        switch (i)
        {
            case 0:
                carStn2 = carStn2_1;
                break;
            case 1:
                carStn2 = carStn2_2;
                break;
            case 2:
                carStn2 = carStn2_3;
                break;
            case 3:
                carStn2 = carStn2_4;
                break;
            case 4:
                carStn2 = carStn2_5;
                break;
            case 5:
                carStn2 = carStn2_6;
                break;
            case 6:
                carStn2 = carStn2_7;
                break;
            case 7:
                carStn2 = carStn2_8;
                break;
            case 8:
                carStn2 = carStn2_9;
                break;
            case 9:
                carStn2 = carStn2_10;
                break;
        }
        for (int x = 0; x < carStn2.Length; x++)
        {
            Zone_2.Add(carStn2[x]);
        }
        for (int x = 0; x < Zone_2.Count; x++)
        {
            carStanding_2.options.Add(new Dropdown.OptionData(Zone_2[x]));
            ceoWorkzonDropdown[1].options.Add(new Dropdown.OptionData(Zone_2[x]));
        }
    }

    /// <summary>
    /// Starts the ID lookup by name so AddEndReset and BackButton_System can stop it with
    /// StopCoroutine("CheckID").
    /// </summary>
    public void SearchID_Button()
    {
        StartCoroutine("CheckID");
    }

    /// <summary>
    /// Polls the server for the typed ID of the active form, waiting for each reply and then 0.2
    /// seconds, until stopped by name. "exist" marks the ID as taken (flags 2); "none" marks it
    /// usable (flags 1) unless it is empty or contains a space (flags 0). Any other reply leaves
    /// the flags unchanged.
    /// </summary>
    private IEnumerator CheckID()
    {
        while (true)
        {
            idcheck_coroutineDel = 0.2f;
           
            int checkType = DataClass.AddEndButtonType;
            WWWForm IDform = new WWWForm();
            // With AddEndButtonType neither 1 nor 2 the form carries no user_id field, only the
            // waypoint.
            if (checkType == 1)
            IDform.AddField("user_id", driverText[0].text);
            else if (checkType == 2)
            IDform.AddField("user_id", ceoText[0].text);

            IDform.AddField("waypoint", "user_id_search");

            WWW ccurl = new WWW(DataClass.address + "/User_info.php", IDform);
            yield return ccurl;
            if (ccurl.text == "exist")
            {
                // Both result labels are made visible, but only the active form's label gets new
                // text.
                DriverIDCheck.SetActive(true);
                CeoIDCheck.SetActive(true);
                idCheckButton = 2;
                idCheck = 2;
                if (checkType == 1)
                {
                    DriverIDCheck.GetComponent<Text>().text = "<color='red'>중복된 ID 가 있습니다.</color>";
                }
                else if (checkType == 2)
                {
                    CeoIDCheck.GetComponent<Text>().text = "<color='red'>중복된 ID 가 있습니다.</color>";
                }
            }
            else if (ccurl.text == "none")
            {
                DriverIDCheck.SetActive(true);
                CeoIDCheck.SetActive(true);
                if (checkType == 1)
                {
                    if (driverText[0].text.Contains(" ") || driverText[0].text == "")
                    {
                        DriverIDCheck.GetComponent<Text>().text = "<color='red'>공백 또는 빈칸이 있습니다.</color>";
                        idCheckButton = 0;
                        idCheck = 0;
                    }
                    else
                    {
                        DriverIDCheck.GetComponent<Text>().text = "ID를 사용하실수 있습니다.";
                        idCheckButton = 1;
                        idCheck = 1;
                    }
                }
                else if (checkType == 2)
                {
                    if (ceoText[0].text.Contains(" ") || ceoText[0].text == "")
                    {
                        CeoIDCheck.GetComponent<Text>().text = "<color='red'>공백 또는 빈칸이 있습니다.</color>";
                        idCheckButton = 0;
                        idCheck = 0;
                    }
                    else
                    {
                        idCheckButton = 1;
                        idCheck = 1;
                        CeoIDCheck.GetComponent<Text>().text = "ID를 사용하실수 있습니다.";
                    }
                }
            }
            yield return new WaitForSeconds(idcheck_coroutineDel);
        }
    }

    /// <summary>
    /// Submit button for both forms. It proceeds only when idCheckButton, idCheck and pwCheck are
    /// all 1; the zone choice is sent as "first-second" indexes, so region 2 with sub-zone 4
    /// becomes "2-4". If idCheckButton is 1 but a check fails, nothing happens; if idCheckButton
    /// and idCheck are both not 1, the prompt to run the duplicate check is shown.
    /// </summary>
    public void AddSelect_InputEndBtn(int aType) //가입화면 다음단계 입력
    {
        if (idCheckButton == 1)
        {
            if (pwCheck == 1 && idCheck == 1)
            {
                switch (aType)
                {
                    case 1:
                        user_section = carStanding_1.value.ToString() + "-" + carStanding_2.value.ToString();
                        StartCoroutine(AddMemberInfo(user_id, user_pw, user_name, user_phone, user_carno, user_caryear, user_part, user_section, user_section1, user_section2));
                        break;
                    case 2:
                        user_section = ceoWorkzonDropdown[0].value.ToString() + "-" + ceoWorkzonDropdown[1].value.ToString();
                        StartCoroutine(AddCeoInfo(user_id, user_pw, user_name, user_phone, ceo_addr, ceo_peo, ceo_peono, user_section, ceo_workzon0, ceo_workzon1));
                        break;
                }
            }
        }
        else if (idCheck != 1)
        {
            errorIDCheckButtonImage.SetActive(true);
            errorIDCheckButtonImage.GetComponentInChildren<Text>().text = "<color=white>[ 중복확인 ]</color> 버튼으로 아이디(ID)중복체크 하십시오.";
        }
    }

    /// <summary>
    /// Sends a driver sign-up. IDs containing a space are refused with a message. Otherwise each
    /// name in phpAddInfo is paired by index with the value in addInfo, so both must keep the same
    /// eleven-entry order, and the join time comes from the device clock. Only a transport error
    /// (wwurl.error) keeps the form open; any reply text counts as success and returns to login.
    /// </summary>
    public IEnumerator AddMemberInfo(string User_id, string User_pw, string User_name, string User_phone, string User_carno, string User_caryear, string User_part, string User_section, string User_section1, string User_section2)
    {
        if (User_id.Contains(" "))
        {
            errorIDCheckButtonImage.SetActive(true);
            errorIDCheckButtonImage.GetComponentInChildren<Text>().text = "공백 또는 빈칸이 있으면 \n\n 아이디를 생성할수 없습니다.";
        }
        else
        {
            string address = DataClass.address;
            List<string> addInfo = new List<string>(); // 개인정보 전송
            string[] phpAddInfo = new string[] { "user_id", "user_pw", "user_name", "user_phone", "user_carno", "user_caryear", "user_part", "user_sec", "user_sec1", "user_sec2", "user_joindate" }; //항목별 구분
            addInfo.Add(User_id);
            addInfo.Add(User_pw);
            addInfo.Add(User_name);
            addInfo.Add(User_phone);
            addInfo.Add(User_carno);
            addInfo.Add(User_caryear);
            addInfo.Add(User_part);
            addInfo.Add(User_section);
            addInfo.Add(User_section1);
            addInfo.Add(User_section2);
            addInfo.Add(DateTime.Now.ToString("yyyy-MM-dd HH.mm.ss"));

            WWWForm ccform = new WWWForm();
            for (int i = 0; i < phpAddInfo.Length; i++)
            {
                ccform.AddField(phpAddInfo[i], addInfo[i]);
            }
            ccform.AddField("waypoint", "driver_input");

            WWW wwurl = new WWW(address + "/User_info.php", ccform);
            yield return wwurl;
            if (wwurl.error != null)
            {
                errorIDCheckButtonImage.SetActive(true);
                errorIDCheckButtonImage.GetComponentInChildren<Text>().text = "회원가입에 실패하였습니다. \n\n 다시 시도하십시오.";
                yield break;
            }
            // The watcher is stopped before the inputs are cleared, so it does not copy empty
            // fields back into the snapshot.
            StopCoroutine("DropdownRealCheck");
            for (int x = 0; x < driverText.Length; x++)
            {
                driverText[x].text = "";
            }
            AddEndReset();
        }
    }

    /// <summary>
    /// Owner sign-up, with the same flow and index pairing as AddMemberInfo; Ceo_Sec carries the
    /// "first-second" index string and Ceo_Sec1 and Ceo_Sec2 the zone label texts, sent as
    /// user_sec, user_sec1 and user_sec2 with waypoint "ceo_input".
    /// </summary>
    public IEnumerator AddCeoInfo(string User_id, string User_pw, string User_name, string User_phone, string Ceo_addr, string Ceo_peo, string Ceo_peono, string Ceo_Sec, string Ceo_Sec1, string Ceo_Sec2)
    {

        if (User_id.Contains(" "))
        {
            errorIDCheckButtonImage.SetActive(true);
            errorIDCheckButtonImage.GetComponentInChildren<Text>().text = "공백 또는 빈칸이 있으면 \n\n 아이디를 생성할수 없습니다.";
        }
        else
        {
            List<string> addInfo = new List<string>(); // 개인정보 전송
            string[] phpAddInfo = new string[] { "user_id", "user_pw", "user_name", "user_phone", "ceo_addr", "ceo_peo", "ceo_peono", "user_sec", "user_sec1", "user_sec2", "user_joindate" }; //항목별 구분
            addInfo.Add(User_id);
            addInfo.Add(User_pw);
            addInfo.Add(User_name);
            addInfo.Add(User_phone);
            addInfo.Add(Ceo_addr);
            addInfo.Add(Ceo_peo);
            addInfo.Add(Ceo_peono);
            addInfo.Add(Ceo_Sec);
            addInfo.Add(Ceo_Sec1);
            addInfo.Add(Ceo_Sec2);
            addInfo.Add(DateTime.Now.ToString("yyyy-MM-dd HH.mm.ss"));
            string address = DataClass.address;
            WWWForm ccform = new WWWForm();
            for (int i = 0; i < phpAddInfo.Length; i++)
            {
                ccform.AddField(phpAddInfo[i], addInfo[i]);
            }
            ccform.AddField("waypoint", "ceo_input");

            WWW wwurl = new WWW(address + "/User_info.php", ccform);
            yield return wwurl;
            if (wwurl.error != null)
            {
                errorIDCheckButtonImage.SetActive(true);
                errorIDCheckButtonImage.GetComponentInChildren<Text>().text = "회원가입에 실패하였습니다. \n\n 다시 시도하십시오.";
                yield break;
            }
            StopCoroutine("CeoDropdownRealCheck");
            for (int x = 0; x < ceoText.Length; x++)
            {
                ceoText[x].text = "";
            }
            AddEndReset();
        }
    }

    /// <summary>
    /// Shared finish step after a successful sign-up: resets the zone dropdowns and labels, clears
    /// their options, stops the ID polling, returns to the login panel and zeroes all three check
    /// flags. The form watchers are stopped by the callers, not here.
    /// </summary>
    private void AddEndReset()
    {
        carStanding_1.value = 9;
        carStanding_2.value = 9;
        ceoWorkzonDropdown[0].value = 9;
        ceoWorkzonDropdown[1].value = 9;
        add_user_section1.text = "";
        add_user_section2.text = "";
        add_ceoWorkzon0Text.text = "";
        add_ceoWorkzon1Text.text = "";

        carStanding_1.ClearOptions();
        carStanding_2.ClearOptions();
        ceoWorkzonDropdown[0].ClearOptions();
        ceoWorkzonDropdown[1].ClearOptions();
        StopCoroutine("CheckID");
        login.SetActive(true);
        add_s.SetActive(false);
        add_v.SetActive(false);

        pwCheck = 0;
        idCheck = 0;
        idCheckButton = 0;
    }

    /// <summary>
    /// Owner menu buttons: 1 opens the work-registration menu; 2, 3 and 4 open the work list
    /// through WorkListView(2/3/4) and set ListSelectNumber to 1, 2 or 3, which BackButton_System
    /// later uses to reload the same list. The current scroll layout is recorded first so each case
    /// only moves the view when it differs.
    /// </summary>
    public void CeoMenuSelectButton(int i)
    {
        ceomenu_menuBtn.SetActive(false);
        logOutButton.SetActive(false);
        BackButton.SetActive(true);
        viewpos = worklistScrollView.GetComponent<RectTransform>().localPosition.y;
        viewHeight = worklistScrollView.GetComponent<RectTransform>().sizeDelta.y;
        switch (i)
        {
            case 1:
                GreenText.text = "공사등록 메뉴";
                w_AddMenu_.SetActive(true);
                GameObject.Find("Canvas/CeoMenu_").GetComponent<CEOMenu_WorkAdd>().StartValues();
                DataClass.ListSelectNumber = 0;
                menuButton.SetActive(false);
                break;

            case 2:

                // Lists 2 and 3 use y -65 and height 1116; after list 4 (y -140) opening list 2
                // measures -140 and moves the view back.
                if (viewpos != -65)
                {
                    worklistScrollView.GetComponent<RectTransform>().localPosition = new Vector3(5, -65, 0);
                }
                if (viewHeight != 1116)
                    worklistScrollView.GetComponent<RectTransform>().sizeDelta = new Vector3(710, 1116);
                GreenText.text = "진행 리스트";
                w_worklist_menu.SetActive(true);
                GameObject.Find("Canvas/CeoMenu_").GetComponent<CEOMenu_WorkAdd>().WorkListView(2);
                DataClass.ListSelectNumber = 1;
                menuButton.SetActive(false);
                break;
            case 3:
                if (viewpos != -65)
                {
                    worklistScrollView.GetComponent<RectTransform>().localPosition = new Vector3(5, -65, 0);
                }
                if (viewHeight != 1116)
                    worklistScrollView.GetComponent<RectTransform>().sizeDelta = new Vector3(710, 1116);
                GreenText.text = "등록 리스트";
                w_worklist_menu.SetActive(true);
                GameObject.Find("Canvas/CeoMenu_").GetComponent<CEOMenu_WorkAdd>().WorkListView(3);
                DataClass.ListSelectNumber = 2;
                // Entering list 3 clears any pending cancel-request work id kept in DataClass.
                DataClass.RequestCancleValue_work_id = "";
                menuButton.SetActive(false);
                break;

            case 4:
                // List 4 shows the call search window, so the view is moved down to y -140 and
                // shortened to height 1000; the company history window starts hidden and is opened
                // by CompanyHistoryCall.
                if (viewpos != -140)
                {
                    worklistScrollView.GetComponent<RectTransform>().localPosition = new Vector3(5, -140, 0);
                }
                if (viewHeight != 1000)
                    worklistScrollView.GetComponent<RectTransform>().sizeDelta = new Vector3(710, 1000);
                GreenText.text = "완료 리스트";
                w_worklist_menu.SetActive(true);
                callSearchWindow.SetActive(true);
                companyHistorySearchWindow.SetActive(false);
                GameObject.Find("Canvas/CeoMenu_").GetComponent<CEOMenu_WorkAdd>().WorkListView(4);
                DataClass.ListSelectNumber = 3;
                menuButton.SetActive(false);
                break;
        }
    }
    /// <summary>
    /// Shows the company history search window over the completed list.
    /// </summary>
    public void CompanyHistoryCall()
    {
        companyHistorySearchWindow.SetActive(true);
    }

    /// <summary>
    /// Only value 1 has an action, opening the added-list panel; other values do nothing.
    /// </summary>
    public void ListMenuControl(int i)
    {
        switch (i)
        {
            case 1:
                w_addlist_menu.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Steps back one level based on which panels are active. The blocks run in order within one
    /// press and earlier ones change the state later ones test. Example: in a work list with no
    /// sub-panel, the first block is skipped, the else-if hides the menu buttons, then the third
    /// block returns to the owner menu and hides the back button again.
    /// </summary>
    public void BackButton_System()
    {
        if (!ceomenu_menuBtn.activeInHierarchy && !select_addmode.activeInHierarchy && !w_worklist_menu.activeInHierarchy)
        {
            // add_v active means a sign-up form is open; the owner menu button turned on below is
            // turned off again by the sign-up block further down, which also resets the form and
            // returns to the chooser.
            if (!add_v.activeInHierarchy)
            {
                GreenText.text = "사업자 메뉴";
                GameObject.Find("Canvas/CeoMenu_").GetComponent<CEOMenu_WorkAdd>().ResetTextString();
                logOutButton.SetActive(true);
                menuButton.SetActive(true);
            }
            else if (add_v.activeInHierarchy)
            {
                GreenText.text = "회원 가입";
                logOutButton.SetActive(true);
            }
            BackButton.SetActive(false);
            ceomenu_menuBtn.SetActive(true);
            w_AddMenu_.SetActive(false);
        }
        else if (!ceomenu_menuBtn.activeInHierarchy && !select_addmode.activeInHierarchy)
        {
            BackButton.SetActive(true);
            ceomenu_menuBtn.SetActive(false);
        }

        // Leaves the work list for the owner menu only when no added-list, driver-info or GPS
        // panel is open on top of it.
        if (w_worklist_menu.activeInHierarchy && !w_addlist_menu.activeInHierarchy && !w_addlist_drivers_info.activeInHierarchy && !GPS_.activeInHierarchy)
        {
            GreenText.text = "사업자 메뉴";
            ceomenu_menuBtn.SetActive(true);
            w_worklist_menu.SetActive(false);
            BackButton.SetActive(false);
            logOutButton.SetActive(true);
            callSearchWindow.SetActive(false);
            companyHistorySearchWindow.SetActive(false);
            menuButton.SetActive(true);
        }

        // Leaving a sign-up form resets both forms' zone dropdowns and labels and stops all three
        // name-started coroutines, so no watcher or ID poll keeps running on the chooser screen.
        if (driverAddPage.activeInHierarchy || ceoAddPage.activeInHierarchy)
        {
            carStanding_1.value = 9;
            carStanding_2.value = 9;
            ceoWorkzonDropdown[0].value = 9;
            ceoWorkzonDropdown[1].value = 9;
            add_user_section1.text = "";
            add_user_section2.text = "";
            add_ceoWorkzon0Text.text = "";
            add_ceoWorkzon1Text.text = "";

            carStanding_1.options.Clear();
            carStanding_2.options.Clear();
            ceoWorkzonDropdown[0].options.Clear();
            ceoWorkzonDropdown[1].options.Clear();

            StopCoroutine("DropdownRealCheck");
            StopCoroutine("CheckID");
            StopCoroutine("CeoDropdownRealCheck");
            driverAddPage.SetActive(false);
            ceoAddPage.SetActive(false);
            add_v.SetActive(false);
            add_s.SetActive(true);
            BackButton.SetActive(false);
            ceomenu_menuBtn.SetActive(false);
        }
        // Closing the added-list panel destroys its generated items by tag and reloads the list
        // the user came from: ListSelectNumber 1 reloads view 2, 2 reloads view 3.
        if (w_addlist_menu.activeInHierarchy && !w_addlist_drivers_info.activeInHierarchy && !GPS_.activeInHierarchy)
        {
            GameObject[] destroyObjs = GameObject.FindGameObjectsWithTag("Ceo_AddOkList_Item");
            for (int i = 0; i < destroyObjs.Length; i++)
            {
                Destroy(destroyObjs[i]);
            }
            w_addlist_menu.SetActive(false);
            BackButton.SetActive(true);
            if (DataClass.ListSelectNumber == 1)
            GameObject.Find("Canvas/CeoMenu_").GetComponent<CEOMenu_WorkAdd>().WorkListView(2);
            if (DataClass.ListSelectNumber == 2)
                GameObject.Find("Canvas/CeoMenu_").GetComponent<CEOMenu_WorkAdd>().WorkListView(3);
        }

        // Closing the driver-info panel destroys its generated items by tag first, so reopening it
        // does not stack old entries.
        if (w_addlist_drivers_info.activeInHierarchy)
        {

            GameObject[] destroyObjs = GameObject.FindGameObjectsWithTag("Driver_Info_Item");
            for (int i = 0; i < destroyObjs.Length; i++)
            {
                Destroy(destroyObjs[i]);
            }
            w_addlist_drivers_info.SetActive(false);
        }

        // When GPS is open the earlier added-list and work-list blocks are skipped, so this press
        // only closes the GPS panel.
        if (w_worklist_menu.activeInHierarchy && w_addlist_menu.activeInHierarchy && GPS_.activeInHierarchy)
        {
            GPS_.SetActive(false);
        }
    }

    /// <summary>
    /// Driver menu tabs: destroys every object tagged Driver_Info_Item, then shows exactly one of
    /// the first four driverInfoMenu_ panels for values 1 to 3. Value 4 and any other value only
    /// perform the cleanup. The array needs at least four entries.
    /// </summary>
    public void Driver_UI_System(int i)
    {
        GameObject[] destroyObjs = GameObject.FindGameObjectsWithTag("Driver_Info_Item");
        for (int x = 0; x < destroyObjs.Length; x++)
        {
            DestroyObject(destroyObjs[x]);
        }

        switch (i)
        {
            case 1:
                driverInfoMenu_[0].SetActive(true);
                driverInfoMenu_[1].SetActive(false);
                driverInfoMenu_[2].SetActive(false);
                driverInfoMenu_[3].SetActive(false);
                break;
            case 2:
                driverInfoMenu_[0].SetActive(false);
                driverInfoMenu_[1].SetActive(true);
                driverInfoMenu_[2].SetActive(false);
                driverInfoMenu_[3].SetActive(false);
                break;
            case 3:
                driverInfoMenu_[0].SetActive(false);
                driverInfoMenu_[1].SetActive(false);
                driverInfoMenu_[2].SetActive(true);
                driverInfoMenu_[3].SetActive(false);
                break;
            case 4:
                break;
        }
    }
}
