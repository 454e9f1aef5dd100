/*
 * Runs a contractor-side Unity menu for registering work jobs, listing them, handling driver
 * requests and showing driver details. The job form is a set of dropdowns and input fields that is
 * validated, then posted to Work_list.php, either as a new job or as an update when
 * DataClass.WorkPoint is 1. The list views make WWW requests, parse the JSON replies with MiniJSON
 * into parallel string lists held in fields, and then write each row's values into shared template
 * texts before instantiating a prefab for that row. Approving a driver request goes to
 * Driver_record.php; afterwards the request list is reloaded from values stored in DataClass,
 * which also recounts the approved drivers that gate further approvals. StartValues prepares the
 * form and starts a per-frame coroutine that keeps the sub-region list in step with the top
 * region; ResetTextString stops that coroutine and closes the form. A separate view fetches a
 * driver's stored position and shows it as a static map image.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

/// <summary>
/// Most state lives in fields, so data that a coroutine started by one handler leaves behind is
/// read later by another handler, such as carry_cnt being used for approvals.
/// </summary>
public class CEOMenu_WorkAdd : MonoBehaviour
{
    #region Set Generic Data
    /// <summary>
    /// Shown while the registration POST is in flight and hidden as soon as the reply arrives,
    /// whatever the reply says.
    /// </summary>
    public GameObject waitingPanel;
    /// <summary>
    /// Stays 0 until SelectWorkAddMode picks 1 or 2. Mode 1 hides the count input and sends
    /// work_cash "1". Mode 2 shows the count input, requires both end-time texts and sends
    /// work_cash "2" along with work_cnt. WorkAddButton treats 0 as 2.
    /// </summary>
    private int selectAddModePoint;

    public InputField workName1;
    public InputField workName2;
    public InputField workAddr1;
    public InputField workAddr2;
    /// <summary>
    /// Six dropdowns: indexes 0 to 2 hold the year, month and day of the start date, and 3 to 5 do
    /// the same for the end date. StartValues fills years 2010 to 2109, months 1 to 12 and days 1
    /// to 31, so an option's index is its value minus the first value in that list.
    /// </summary>
    public Dropdown[] workDate;
    /// <summary>
    /// Index 0 picks the top-level region and index 1 the sub-region. The pair of indexes is posted
    /// as work_sec0 in the form "top-sub", for example "2-3".
    /// </summary>
    public Dropdown[] workZone;
    /// <summary>
    /// Index 0 is the start hour, 1 the start minute, 2 the end hour and 3 the end minute. Every
    /// list begins with a blank option, and the two end lists finish with an extra end-of-work
    /// option.
    /// </summary>
    public Dropdown[] workTime;
    /// <summary>
    /// Value of workZone[0] taken at the start of each polling pass. AcheckZone is the value read
    /// after the frame ends, and any difference between the two triggers a rebuild of the
    /// sub-region list.
    /// </summary>
    private int checkZone;
    private int AcheckZone;
    public InputField workPeono;
    public InputField workCar;
    public InputField workCnt;
    public InputField workMoney;
    public InputField workMemo;

    /// <summary>
    /// Displayed texts that WorkAddButton checks for emptiness and WorkAdd_IE posts as values. They
    /// are separate from the InputField and Dropdown fields above.
    /// </summary>
    public Text mZone1Text;
    public Text mZone2Text;
    public Text peonoText;
    public Text carText;
    /// <summary>
    /// cntHangil, moneyHangul and moneyholder are label texts that SelectWorkAddMode rewrites to
    /// match the chosen pay mode.
    /// </summary>
    public Text cntHangil;
    public Text cntText;
    public Text moneyHangul;
    public Text moneyholder;
    public Text moneyText;
    public Text memoText;
    /// <summary>
    /// Year, month and day texts that WorkAddButton joins with "-" to build work_start.
    /// </summary>
    public Text[] start_yyMMdd;
    public Text[] end_yyMMdd;
    /// <summary>
    /// Four texts in the same order as workTime: start hour, start minute, end hour, end minute.
    /// They hold option labels, so an hour reads "7" rather than "07", and an open end reads as the
    /// end-of-work label.
    /// </summary>
    public Text[] time_start_end;

    public GameObject cntInputObj;
    public GameObject menuButtons;
    public GameObject w_add_menu;
    public GameObject select_Addmode;

    /// <summary>
    /// Today's date as "yyyy-MM-dd" plus its three parts, which StartValues uses to preselect both
    /// date rows.
    /// </summary>
    private string dateToStringNow;
    private string dateNowY;
    private string dateNowM;
    private string dateNowD;

    /// <summary>
    /// Ten top-level region labels. A label's index is the top value stored in work_sec0, and index
    /// 9 is an empty entry used as the nothing-chosen default.
    /// </summary>
    private string[] moveZone_1;
    /// <summary>
    /// Sub-region lists: mZone2_1 belongs to top index 0, mZone2_2 to index 1, and so on up to
    /// mZone2_10 for index 9, which holds a single empty entry.
    /// </summary>
    private string[] mZone2_1;
    private string[] mZone2_2;
    private string[] mZone2_3;
    private string[] mZone2_4;
    private string[] mZone2_5;
    private string[] mZone2_6;
    private string[] mZone2_7;
    private string[] mZone2_8;
    private string[] mZone2_9;
    private string[] mZone2_10;
    /// <summary>
    /// Sub-region list chosen from DataClass.user_sec0 when the form opens. It is reset to null at
    /// the start of every StartValues call.
    /// </summary>
    private string[] ceo_mZone2;

    /// <summary>
    /// Built in WorkAddButton as the creation timestamp, then "_", then the user id, for example
    /// "2024-05-09 14.03.22_u1". It is sent only when DataClass.WorkPoint is 0.
    /// </summary>
    private string work_id;
    /// <summary>
    /// Id of the job being edited. Re_add_work_info sets it, and WorkAdd_IE sends it in place of
    /// work_id when DataClass.WorkPoint is 1.
    /// </summary>
    private string re_work_id;
    private string user_id;
    private string work_name;
    private string work_addr;
    private string work_sec0;       //권역
    private string work_sec1;       //광역
    private string work_sec2;       //세부권역
    private string work_start;
    private string work_end;
    private string work_peono;
    private string work_car;
    private string work_cnt;
    private string work_amount;
    private string work_money;
    private string work_memo;
    private string work_date;
    private string work_update;

    /// <summary>
    /// Parallel lists filled by Work_Info_Need with one entry per job row. Index i refers to the
    /// same job in every list, so all of them must be added to and cleared together.
    /// </summary>
    private List<string> w_work_id = new List<string>();
    private List<string> w_work_name = new List<string>();
    private List<string> w_work_addr = new List<string>();
    private List<string> w_work_sec1 = new List<string>();
    private List<string> w_work_sec2 = new List<string>();
    private List<string> w_work_start = new List<string>();
    private List<string> w_work_end = new List<string>();
    private List<string> w_work_peono = new List<string>();
    private List<string> w_work_car = new List<string>();
    private List<string> w_work_cnt = new List<string>();
    private List<string> w_work_cash = new List<string>();
    private List<string> w_work_money = new List<string>();
    private List<string> w_work_memo = new List<string>();
    private List<string> w_carry_time = new List<string>();
    private List<string> w_carry_time2 = new List<string>();
    /// <summary>
    /// Per-job counts from the "sendcount_search" request. w_car_count_WorkID runs parallel to it
    /// and holds the job id each count belongs to.
    /// </summary>
    private List<string> w_car_count = new List<string>();
    private List<string> w_car_count_WorkID = new List<string>();

    /// <summary>
    /// Parallel lists of driver requests for one job. Request_driver_work_id fills them,
    /// List_Item_Prefab_SupportButton clears them before each reload, and rows with sign "0" are
    /// removed before anything is displayed.
    /// </summary>
    private List<string> add_list_work_id = new List<string>();
    private List<string> add_list_id = new List<string>();
    private List<string> add_list_name = new List<string>();
    private List<string> add_list_phone = new List<string>();
    private List<string> add_list_carno = new List<string>();
    private List<string> add_list_caryear = new List<string>();
    private List<string> add_list_part = new List<string>();
    private List<string> add_list_sec1 = new List<string>();
    private List<string> add_list_sec2 = new List<string>();
    private List<string> add_list_state = new List<string>();
    private List<string> add_list_sign = new List<string>();

    /// <summary>
    /// Filter code sent to the server: "w2", "w3" or "w4" depending on the list type, or empty for
    /// any other type.
    /// </summary>
    private string searchPoint;
    #endregion

    #region Input Text Values
    /// <summary>
    /// Error objects. On a failed registration check the first three are shown, the message is
    /// written into the Text of index 2, and every later one is hidden.
    /// </summary>
    public GameObject[] addErrorPanel;

    public GameObject w_WorkList_Menu_;
    /// <summary>
    /// Last row instantiated. Both the job list and the driver history view reuse it, so it only
    /// ever points at the most recent copy.
    /// </summary>
    private GameObject list_item;
    public GameObject pre_item;
    public RectTransform content;

    public GameObject w_AddList_Menu_;
    private GameObject add_list_item;
    public GameObject add_item;
    public RectTransform addContent;
    private Vector3 item_vec;

    /// <summary>
    /// Texts written for one job at a time, just before each Instantiate of pre_item: 0 start date,
    /// 1 cleared, 2 start time, 3 end time, 4 cars needed, 5 count, 6 money, 7 name and address, 8
    /// job id, 9 approved-driver count.
    /// </summary>
    public Text[] viewItemPrefabTextSet;
    /// <summary>
    /// Objects toggled per job row: 0 shows the count, 2 to 4 switch with the list type, and 6
    /// carries the memo Text.
    /// </summary>
    public GameObject[] viewItemPrefabObject;
    /// <summary>
    /// Objects toggled per driver-request row: 6 to 9 follow the request sign, and 10 depends on
    /// DataClass.ListSelectNumber.
    /// </summary>
    public GameObject[] w_AddList_Scroll_Item;
    /// <summary>
    /// Car number, phone, name, user id and job id of one request, in indexes 0 to 4.
    /// </summary>
    public Text[] w_AddList_Scroll_text;

    /// <summary>
    /// Values passed in by List_Item_Prefab_SupportButton. carry_cnt is posted with each approval
    /// in Request_work.
    /// </summary>
    private string carry_end;
    private string carry_cnt;

    public GameObject driverInfoScrollview;
    public GameObject driverInfoItem;
    public RectTransform driverInfoContent;
    /// <summary>
    /// Written before each Instantiate of driverInfoItem: text 1 is the job name, 2 the start date,
    /// 3 the count and 4 the money. Objects 0 and 1 are shown only when the job has a count.
    /// </summary>
    public Text[] d_Info_text;
    public GameObject[] d_info_obj;

    public GameObject gpsGroup;
    public GameObject gps_RawImage;
    private float zoomPoint;
    /// <summary>
    /// Car number, name and phone of the driver whose position is shown on the map.
    /// </summary>
    public Text[] driverInfoText;
    #endregion

    #region Search Item
    public InputField searchStart;
    public InputField searchEnd;
    /// <summary>
    /// 1 when both search boxes held text and the date-range path ran, 0 otherwise. The full-list
    /// path runs only while it is 0.
    /// </summary>
    private int typenumber;
    private DateTime c_start_date;
    private DateTime c_end_date;
    #endregion

    #region AddErrorPanel Item
    public GameObject needCarOverErrorPanel;
    #endregion

    #region Menu content Y axis position
    public GameObject w_Add_Menu_content;
    /// <summary>
    /// Vertical offset of the form content, read by StartValues so it can return the form to the
    /// top.
    /// </summary>
    private float content_y;
    #endregion

    #region return menu list
    public GameObject logoutButton;
    public GameObject backmenuButton;
    #endregion

    /// <summary>
    /// Set inside each match loop: it stays 0 when a job id match breaks the loop and becomes 2
    /// after a non-matching entry, so 2 after the loop means no match was found. When there are no
    /// count rows the loop does not run, and the value left by the previous row remains.
    /// </summary>
    private int checkCnt;

    #region Start func
    /// <summary>
    /// Fills the region arrays and caches the user id. StartValues fills the same arrays again
    /// before using them, so it does not rely on Start having run.
    /// </summary>
    void Start()
    {
        moveZone_1 = new string[] { "1.서울,경인", "2.부산,경남", "3.대구,경북", "4.대전,세종", "5.충남,충북", "6.강원", "7.광주,전남", "8.전북", "9.제주", "" };
        mZone2_1 = new string[] { "중심권 - 서울, 구리, 하남, 성남, 의왕, 과천, 광명, 부천", "북부권 - 연천, 포천, 양주, 동두천", "남양주권 - 남양주, 가평, 양평", "용인광주권 - 용인, 광주", "안양안산권 - 안양, 안산", "수원화성권 - 수원, 화성", "파주고양권 - 파주, 고양", "인천권 - 인천, 강화, 김포", "평택안성권 - 평택, 안성", "여주이천권 - 여주, 이천" };
        mZone2_2 = new string[] { "부산권 - 부산", "울산권 - 울산", "창원권 - 창원, 밀양, 함안, 의령, 창녕", "김해권 - 김해, 양산", "진주권 - 진주, 사천", "남해권 - 남해, 하동", "통영권 - 통영, 거제, 고성", "거창권 - 거창, 함양, 합천, 산청" };
        mZone2_3 = new string[] { "대구권 - 대구", "고령성주권 - 고령, 성주", "경산영천청도권 - 경산, 영천, 청도", "서부권 - 구미, 김천, 군위, 칠곡", "동부권 - 포항, 경주", "북중권 - 청송, 영덕, 봉화", "북서권 - 영주, 예천, 문경, 상주", "북동울릉권 - 영양, 울진, 울릉" };
        mZone2_4 = new string[] { "대전세종 - 대전, 세종", "논산계룡 - 계룡, 논산, 공주, 금산", "천안아산 - 천안, 아산", "서부권 - 부여, 보령, 서천, 청양", "북서권 - 당진, 서산, 태안, 홍성, 예산" };
        mZone2_5 = new string[] { "청주권 - 청주, 청원군", "충주권 - 충주, 괴산", "중부권 - 음성, 진천, 증평", "북부권 - 제천, 단양", "남부권 - 보은, 영동, 옥천" };
        mZone2_6 = new string[] { "춘천권 - 춘천", "철원권 - 철원, 양구, 인제, 화천", "홍청횡성 - 홍천, 횡성", "원주권 - 원주", "속초권 - 속초, 고성, 양양", "강릉권 - 강릉", "동해권 - 동해", "삼척권 - 삼척", "평창정선권 - 평창, 정선", "태백영월권 - 태백, 영월" };
        mZone2_7 = new string[] { "광주권 - 광주, 담양, 장성, 화순, 나주", "영광함평권 - 영광, 함평", "목포권 - 목포, 무안, 신안, 삼호", "강진해남권 - 강진, 해남, 장흥, 보성, 진도, 완도, 영암", "순천권 - 순천, 여수, 광양", "고흥곡성권 - 고흥, 곡성, 구례" };
        mZone2_8 = new string[] { "북부권 - 전주, 익산, 김제, 완주", "서부권 - 군산, 부안, 고창, 정읍", "남부권 - 남원, 임실, 순창", "동부권 - 무주, 진안, 장수" };
        mZone2_9 = new string[] { "제주권 - 제주", "서귀포권 - 서귀포" };
        mZone2_10 = new string[] { "" };

        // WorkAddButton refreshes user_id from DataClass again before each registration.
        user_id = DataClass.user_id;
    }
    #endregion

    #region Input Values
    /// <summary>
    /// Prepares the form each time it opens: clears and refills the date, region and time
    /// dropdowns, preselects today and the user's stored region, prefills name and contact, starts
    /// the sub-region polling coroutine and scrolls back to the top. Re_add_WorkZoneInfo calls it
    /// first and then overwrites the fields with a stored job.
    /// </summary>
    public void StartValues()
    {
        ceo_mZone2 = null;

        moveZone_1 = new string[] { "1.서울,경인", "2.부산,경남", "3.대구,경북", "4.대전,세종", "5.충남,충북", "6.강원", "7.광주,전남", "8.전북", "9.제주", "" };
        mZone2_1 = new string[] { "중심권 - 서울, 구리, 하남, 성남, 의왕, 과천, 광명, 부천", "북부권 - 연천, 포천, 양주, 동두천", "남양주권 - 남양주, 가평, 양평", "용인광주권 - 용인, 광주", "안양안산권 - 안양, 안산", "수원화성권 - 수원, 화성", "파주고양권 - 파주, 고양", "인천권 - 인천, 강화, 김포", "평택안성권 - 평택, 안성", "여주이천권 - 여주, 이천" };
        mZone2_2 = new string[] { "부산권 - 부산", "울산권 - 울산", "창원권 - 창원, 밀양, 함안, 의령, 창녕", "김해권 - 김해, 양산", "진주권 - 진주, 사천", "남해권 - 남해, 하동", "통영권 - 통영, 거제, 고성", "거창권 - 거창, 함양, 합천, 산청" };
        mZone2_3 = new string[] { "대구권 - 대구", "고령성주권 - 고령, 성주", "경산영천청도권 - 경산, 영천, 청도", "서부권 - 구미, 김천, 군위, 칠곡", "동부권 - 포항, 경주", "북중권 - 청송, 영덕, 봉화", "북서권 - 영주, 예천, 문경, 상주", "북동울릉권 - 영양, 울진, 울릉" };
        mZone2_4 = new string[] { "대전세종 - 대전, 세종", "논산계룡 - 계룡, 논산, 공주, 금산", "천안아산 - 천안, 아산", "서부권 - 부여, 보령, 서천, 청양", "북서권 - 당진, 서산, 태안, 홍성, 예산" };
        mZone2_5 = new string[] { "청주권 - 청주, 청원군", "충주권 - 충주, 괴산", "중부권 - 음성, 진천, 증평", "북부권 - 제천, 단양", "남부권 - 보은, 영동, 옥천" };
        mZone2_6 = new string[] { "춘천권 - 춘천", "철원권 - 철원, 양구, 인제, 화천", "홍청횡성 - 홍천, 횡성", "원주권 - 원주", "속초권 - 속초, 고성, 양양", "강릉권 - 강릉", "동해권 - 동해", "삼척권 - 삼척", "평창정선권 - 평창, 정선", "태백영월권 - 태백, 영월" };
        mZone2_7 = new string[] { "광주권 - 광주, 담양, 장성, 화순, 나주", "영광함평권 - 영광, 함평", "목포권 - 목포, 무안, 신안, 삼호", "강진해남권 - 강진, 해남, 장흥, 보성, 진도, 완도, 영암", "순천권 - 순천, 여수, 광양", "고흥곡성권 - 고흥, 곡성, 구례" };
        mZone2_8 = new string[] { "북부권 - 전주, 익산, 김제, 완주", "서부권 - 군산, 부안, 고창, 정읍", "남부권 - 남원, 임실, 순창", "동부권 - 무주, 진안, 장수" };
        mZone2_9 = new string[] { "제주권 - 제주", "서귀포권 - 서귀포" };
        mZone2_10 = new string[] { "" };

        // Date and region options are cleared so that each call rebuilds them. The workTime lists
        // are cleared only in ResetTextString, not here.
        workDate[0].options.Clear();
        workDate[1].options.Clear();
        workDate[2].options.Clear();
        workDate[3].options.Clear();
        workDate[4].options.Clear();
        workDate[5].options.Clear();
        workZone[0].ClearOptions();
        workZone[1].ClearOptions();

        // Start hour list: index 0 is blank, then the hours 1 to 24. The format "{00}" is
        // placeholder 0 with no padding, so hour 7 becomes "7" and an option's index equals its
        // hour.
        for (int i = 0; i < 25; i++)
        {
            if (i == 0) workTime[0].options.Add(new Dropdown.OptionData(" "));
            else if (i > 0 && i < 25) workTime[0].options.Add(new Dropdown.OptionData(string.Format("{00}", i)));
        }
        // End hour list: a blank, then 1 to 24, then at index 25 the end-of-work option.
        // WorkAdd_IE checks for that option, and Re_add_WorkZoneInfo selects it for open-ended
        // jobs.
        for (int i = 0; i < 26; i++)
        {
            if (i == 0) workTime[2].options.Add(new Dropdown.OptionData(" "));
            if (i < 25 && i > 0)
                workTime[2].options.Add(new Dropdown.OptionData(string.Format("{00}", i)));
            else if (i == 25)
                workTime[2].options.Add(new Dropdown.OptionData("종료 시"));
        }
        // Start minute list: index 0 is blank, index 1 is "00", and indexes 2 to 6 give (i*10)-10,
        // which is 10, 20, 30, 40 and 50. Index k therefore means minute (k-1)*10, so index 4 is
        // "30".
        for (int i = 0; i < 7; i++)
        {
            if (i == 0) workTime[1].options.Add(new Dropdown.OptionData(" "));
            else if (i > 1 && i < 7)
                workTime[1].options.Add(new Dropdown.OptionData(string.Format("{00}", (i * 10) - 10)));
            if (i == 1) workTime[1].options.Add(new Dropdown.OptionData("00"));
        }
        // End minute list, built the same way, with the end-of-work option appended at index 7.
        for (int i = 0; i < 8; i++)
        {
            if (i == 0) workTime[3].options.Add(new Dropdown.OptionData(" "));
            if (i > 1 && i < 7)
                workTime[3].options.Add(new Dropdown.OptionData(string.Format("{00}", (i * 10) - 10)));
            if (i == 1) workTime[3].options.Add(new Dropdown.OptionData("00"));
            else if (i == 7)
                workTime[3].options.Add(new Dropdown.OptionData("종료 시"));
        }

        // user_sec0 uses the same "top-sub" form as work_sec0. When it is null, both zone
        // dropdowns are left with no options.
        if (DataClass.user_sec0 != null)
        {
            string[] zoneTotal = DataClass.user_sec0.Split('-');

            // This early assignment happens while the options list is still empty; the value is
            // set again after the options are added.
            workZone[0].value = Convert.ToInt32(zoneTotal[0]);

            // Maps the top index text "0" to "9" onto its sub-region list. Any other text leaves
            // ceo_mZone2 null, and the loop over its Length below then throws.
            switch (zoneTotal[0])
            {
                case "0":ceo_mZone2 = mZone2_1;
                    break;
                case "1":ceo_mZone2 = mZone2_2;
                    break;
                case "2":ceo_mZone2 = mZone2_3;
                    break;
                case "3":ceo_mZone2 = mZone2_4;
                    break;
                case "4":ceo_mZone2 = mZone2_5;
                    break;
                case "5":ceo_mZone2 = mZone2_6;
                    break;
                case "6":ceo_mZone2 = mZone2_7;
                    break;
                case "7":ceo_mZone2 = mZone2_8;
                    break;
                case "8":ceo_mZone2 = mZone2_9;
                    break;
                case "9":ceo_mZone2 = mZone2_10;
                    break;
            }

            for (int i = 0; i < moveZone_1.Length; i++)
            {
                workZone[0].options.Add(new Dropdown.OptionData(moveZone_1[i]));
            }
            for (int i = 0; i < ceo_mZone2.Length; i++)
            {
                workZone[1].options.Add(new Dropdown.OptionData(ceo_mZone2[i]));
            }
        }
        // Defaults both dropdowns to index 9, the empty top-level entry. When user_sec0 exists,
        // these are replaced with the stored region further down.
        workZone[0].value = 9;
        workZone[1].value = 9;


        // Splitting "yyyy-MM-dd" yields the year, month and day strings, for example "2025-03-07"
        // gives "2025", "03" and "07".
        dateToStringNow = DateTime.Now.ToString("yyyy-MM-dd");
        string[] natoday = dateToStringNow.Split('-');

        dateNowY = natoday[0];
        dateNowM = natoday[1];
        dateNowD = natoday[2];

        // Adds the years 2010 to 2109; a year outside that range would map to an index with no
        // option.
        for (int i = 0; i < 100; i++)
        {
            workDate[0].options.Add(new Dropdown.OptionData((i + 2010).ToString()));
            workDate[3].options.Add(new Dropdown.OptionData((i + 2010).ToString()));
        }
        for (int i = 0; i < 12; i++)
        {
            workDate[1].options.Add(new Dropdown.OptionData((i + 1).ToString()));
            workDate[4].options.Add(new Dropdown.OptionData((i + 1).ToString()));
        }
        for (int i = 0; i < 31; i++)
        {
            workDate[2].options.Add(new Dropdown.OptionData((i + 1).ToString()));
            workDate[5].options.Add(new Dropdown.OptionData((i + 1).ToString()));
        }

        // Converts the date into option indexes: year 2025 gives 15, month "03" gives 2 and day
        // "07" gives 6, and the same indexes are applied to the start and end rows.
        workDate[0].value = Convert.ToInt32(dateNowY) - 2010;
        workDate[3].value = Convert.ToInt32(dateNowY) - 2010;
        workDate[1].value = Convert.ToInt32(dateNowM) - 1;
        workDate[4].value = Convert.ToInt32(dateNowM) - 1;
        workDate[2].value = Convert.ToInt32(dateNowD) - 1;
        workDate[5].value = Convert.ToInt32(dateNowD) - 1;

        // Prefills the first name box and the contact field from the logged-in user's data in
        // DataClass.
        workName1.text = DataClass.user_name;
        workPeono.text = DataClass.ceo_peono;

        if (DataClass.user_sec0 != null)
        {
            string[] zoneText = DataClass.user_sec0.Split('-');

            // Reapplies the stored region now that the options exist, so "2-3" selects top index 2
            // and index 3 of mZone2_3.
            workZone[0].value = Convert.ToInt32(zoneText[0]);
            workZone[1].value = Convert.ToInt32(zoneText[1]);
        }



        // Started by name so that ResetTextString can stop it with StopCoroutine using the same
        // name. Each pass of the coroutine restarts itself under that name.
        StartCoroutine("DropdownRealCheck_ceoA");


        // The content keeps its scroll offset between openings, so it is moved back to the origin
        // whenever it is not at zero.
        content_y = w_Add_Menu_content.GetComponent<RectTransform>().localPosition.y;
        if(content_y != 0)
        {
            w_Add_Menu_content.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
        }
    }

    /// <summary>
    /// Polls the top-level region once per frame: it records the value, waits for the end of the
    /// frame, compares, rebuilds the sub-region list on a change, and then starts a new copy of
    /// itself. It runs until it is stopped by name.
    /// </summary>
    IEnumerator DropdownRealCheck_ceoA()
    {
        checkZone = workZone[0].value;

        yield return new WaitForEndOfFrame();

        AcheckZone = workZone[0].value;
        // Example: the user moves the top region from 0 to 6 during the frame, so checkZone is 0,
        // AcheckZone is 6, and DropdownValueChang(6) loads mZone2_7.
        if (checkZone != AcheckZone)
        {
            DropdownValueChang(AcheckZone);
        }

        StartCoroutine("DropdownRealCheck_ceoA");
    }

    /// <summary>
    /// Rebuilds the sub-region dropdown for top index i (0 to 9) from the matching mZone2 list. An
    /// index outside 0 to 9 leaves temp null, and the loop below then throws.
    /// </summary>
    void DropdownValueChang(int i)
    {
        workZone[1].value = 9;
        workZone[1].options.Clear();

        string[] temp = null;

        switch (i)
        {
            case 0:temp = mZone2_1;
                break;
            case 1:temp = mZone2_2;
                break;
            case 2:temp = mZone2_3;
                break;
            case 3:temp = mZone2_4;
                break;
            case 4:temp = mZone2_5;
                break;
            case 5:temp = mZone2_6;
                break;
            case 6:temp = mZone2_7;
                break;
            case 7:temp = mZone2_8;
                break;
            case 8:temp = mZone2_9;
                break;
            case 9:temp = mZone2_10;
                break;
        }

        for (int a = 0; a < temp.Length; a++)
        {
            workZone[1].options.Add(new Dropdown.OptionData(temp[a]));
        }
    }
    #endregion

    /// <summary>
    /// Applies the pay mode. Mode 1 hides the count input and relabels the money field; mode 2
    /// shows the count input and sets its labels. Any other value only hides the mode selector.
    /// Re_add_WorkZoneInfo calls this with the stored work_cash.
    /// </summary>
    public void SelectWorkAddMode(int i)
    {
        if (i == 1)
        {
            selectAddModePoint = 1;
            cntHangil.text = string.Empty;
            moneyHangul.text = "금액 / 일 *";
            moneyholder.text = "일일 금액";
            cntInputObj.SetActive(false);
        }
        else if (i == 2)
        {
            selectAddModePoint = 2;
            cntHangil.text = "운반 횟수 *";
            moneyHangul.text = "금액 / 회당 *";
            moneyholder.text = "회당 금액";
            cntInputObj.SetActive(true);
        }
        select_Addmode.SetActive(false);
    }
    
    #region 일감등록 작업
    /// <summary>
    /// Validates the form for the current mode. On success it builds the job fields and starts
    /// WorkAdd_IE behind the waiting panel; on failure it shows the error panels with a message.
    /// Any mode other than 0, 1 or 2 does nothing.
    /// </summary>
    public void WorkAddButton()
    {
        work_start = string.Empty;
        work_end = string.Empty;

        // A mode that was never chosen is treated as mode 2, the mode that requires the most
        // fields.
        if (selectAddModePoint == 0) selectAddModePoint = 2;

        if (selectAddModePoint == 1)
        {
            // Mode 1 requires both zone texts, the contact, car and money texts, and the start
            // hour and minute. The end time may stay blank.
            if (mZone1Text.text != string.Empty && mZone2Text.text != string.Empty && peonoText.text != string.Empty && carText.text != string.Empty && moneyText.text != string.Empty && time_start_end[0].text != string.Empty && time_start_end[1].text != string.Empty)
            {
                user_id = DataClass.user_id;
                // Mode 1 stores only the first name box and no address, so Re_add_WorkZoneInfo
                // later finds no "_" and leaves the second boxes empty.
                work_name = workName1.text;
                work_addr = string.Empty;
                // Joins the three date texts, so "2024", "5" and "9" give "2024-5-9". The end date
                // equals the start date, so each job covers a single day.
                work_start = start_yyMMdd[0].text + "-" + start_yyMMdd[1].text + "-" + start_yyMMdd[2].text;
                work_end = work_start;
                // Timestamp with dots between hour, minute and second; work_id reuses this text as
                // its prefix.
                work_date = DateTime.Now.ToString("yyyy-MM-dd HH.mm.ss");
                work_update = DateTime.Now.ToString("yyyy-MM-dd HH.mm.ss");
                work_id = work_date + "_" + user_id;
                // Stores the dropdown indexes rather than their labels, so top 0 and sub 4 give
                // "0-4". The labels are posted separately as work_sec1 and work_sec2.
                work_sec0 = workZone[0].value.ToString() + "-" + workZone[1].value.ToString();

                Debug.Log(work_start);

                waitingPanel.SetActive(true);
                StartCoroutine("WorkAdd_IE");
            }
            else
            {
                // Shows error panels 0 to 2 and hides every later one.
                for (int i = 0; i < addErrorPanel.Length; i++)
                {
                    if (i < 3) addErrorPanel[i].SetActive(true);
                    else if (i > 2) addErrorPanel[i].SetActive(false);
                }
                addErrorPanel[2].GetComponent<Text>().text = "권역, 담당자연락처, 필요차량, 운반시간, 금액을 확인해주십시오. ";
            }
        }
        else if (selectAddModePoint == 2)
        {
            // Mode 2 also requires the end hour and end minute texts.
            if (mZone1Text.text != string.Empty && mZone2Text.text != string.Empty && peonoText.text != string.Empty && carText.text != string.Empty && moneyText.text != string.Empty && time_start_end[0].text != string.Empty && time_start_end[1].text != string.Empty && time_start_end[2].text != string.Empty && time_start_end[3].text != string.Empty)
            {
                user_id = DataClass.user_id;
                // Name and address each come from two boxes joined with "_", so "A" and "B" give
                // "A_B". Re_add_WorkZoneInfo splits them on the same character.
                work_name = workName1.text + "_" + workName2.text;
                work_addr = workAddr1.text + "_" + workAddr2.text;
                work_start = start_yyMMdd[0].text + "-" + start_yyMMdd[1].text + "-" + start_yyMMdd[2].text;
                work_end = work_start;
                work_date = DateTime.Now.ToString("yyyy-MM-dd HH.mm.ss");
                work_update = DateTime.Now.ToString("yyyy-MM-dd HH.mm.ss");
                work_id = work_date + "_" + user_id;
                work_sec0 = workZone[0].value.ToString() + "-" + workZone[1].value.ToString();

                waitingPanel.SetActive(true);
                StartCoroutine("WorkAdd_IE");
            }
            else
            {
                for (int i = 0; i < addErrorPanel.Length; i++)
                {
                    if (i < 3) addErrorPanel[i].SetActive(true);
                    else if (i > 2) addErrorPanel[i].SetActive(false);
                }
                addErrorPanel[2].GetComponent<Text>().text = "권역, 담당자연락처, 필요차량, 운반시간,  금액을 확인해주십시오. ";
            }
        }
    }

    /// <summary>
    /// Posts the job to Work_list.php: as a new job when DataClass.WorkPoint is 0, or as an update
    /// of re_work_id when it is 1. The waypoint field tells the server which of the two it is.
    /// </summary>
    private IEnumerator WorkAdd_IE()
    {
        WWWForm aurl = new WWWForm();

        if (DataClass.WorkPoint == 0) aurl.AddField("work_id", work_id);
        else if (DataClass.WorkPoint == 1) aurl.AddField("work_id", re_work_id);

        aurl.AddField("user_id", user_id);
        aurl.AddField("work_name", work_name);
        aurl.AddField("work_addr", work_addr);
        aurl.AddField("work_start", work_start);
        aurl.AddField("work_end", work_end);
        aurl.AddField("work_sec0", work_sec0);
        aurl.AddField("work_sec1", mZone1Text.text);
        aurl.AddField("work_sec2", mZone2Text.text);
        // When the end is open-ended or blank, only the start time is sent and carry2_time is
        // "00:00". The list view shows a stored end of "00:00:00" as the end-of-work label.
        if (time_start_end[2].text == "종료 시" || time_start_end[3].text == "종료 시" || time_start_end[2].text == string.Empty)
        {
            aurl.AddField("carry_time", time_start_end[0].text + ":" + time_start_end[1].text);
            aurl.AddField("carry2_time", "00:00");
        }
        else if (time_start_end[2].text != "종료 시" && time_start_end[3].text != "종료 시")
        {
            // Both times are sent with the earlier hour first, comparing hours only. For example,
            // start "18:30" and end "9:00" are swapped to "9:00" and "18:30", while equal hours
            // keep their order.
            string time_eng1 = time_start_end[0].text + ":" + time_start_end[1].text;
            string time_eng2 = time_start_end[2].text + ":" + time_start_end[3].text;
            // Convert.ToInt32 needs numeric hour texts. Validation has already required a
            // non-empty start hour, and this branch runs only when the end hour is neither empty
            // nor the end-of-work label.
            int time_num1 = Convert.ToInt32(time_start_end[0].text);
            int time_num2 = Convert.ToInt32(time_start_end[2].text);
            if (time_num1 > time_num2)
            {
                string time_temp = time_eng1;
                time_eng1 = time_eng2;
                time_eng2 = time_temp;
            }

            aurl.AddField("carry_time", time_eng1);
            aurl.AddField("carry2_time", time_eng2);
        }
        aurl.AddField("work_peono", peonoText.text);
        aurl.AddField("work_car", carText.text);
        // work_cash records the mode (1 or 2), which Re_add_WorkZoneInfo later passes back to
        // SelectWorkAddMode.
        if (selectAddModePoint == 1)
            aurl.AddField("work_cash", "1");
        else if (selectAddModePoint == 2)
            aurl.AddField("work_cash", "2");

        // The count is sent only in mode 2. The list view hides the count object for a null or
        // empty count.
        if (selectAddModePoint == 2)
            aurl.AddField("work_cnt", cntText.text);

        aurl.AddField("work_amount", string.Empty);
        aurl.AddField("work_money", moneyText.text);
        aurl.AddField("work_memo", memoText.text);
        // A new job sends its creation time, while an update sends the update time instead.
        if (DataClass.WorkPoint == 0)
            aurl.AddField("work_date", work_date);
        else if (DataClass.WorkPoint == 1)
            aurl.AddField("work_update", work_update);
        if (DataClass.WorkPoint == 0)
            aurl.AddField("waypoint", "work_add");
        else if (DataClass.WorkPoint == 1)
            aurl.AddField("waypoint", "work_re_add");

        // DataClass.address is the server base. Passing a WWWForm makes this a form POST.
        WWW url = new WWW(DataClass.address + "/Work_list.php", aurl);
        yield return url;
        waitingPanel.SetActive(false);

        // These buttons are switched whatever the reply is; only the form reset depends on an "ok"
        // reply.
        logoutButton.SetActive(true);
        backmenuButton.SetActive(false);

        // Any reply other than "ok" leaves the form filled as it was.
        if (url.text == "ok")
        {
            ResetTextString();
        }
    }

    /// <summary>
    /// Clears every input, region and time, then closes the form and shows the menu buttons. It
    /// sets WorkPoint back to 0 so the next submission counts as a new job.
    /// </summary>
    public void ResetTextString()
    {
        workName1.text = string.Empty;
        workName2.text = string.Empty;
        workAddr1.text = string.Empty;
        workAddr2.text = string.Empty;
        workPeono.text = string.Empty;
        workCar.text = string.Empty;
        workCnt.text = string.Empty;
        workMoney.text = string.Empty;
        workMemo.text = string.Empty;
        // Stopped before the zone values change, so the polling coroutine does not rebuild the
        // sub-region list for the reset value.
        StopCoroutine("DropdownRealCheck_ceoA");
        workZone[0].value = 9;
        workZone[1].value = 9;
        mZone1Text.text = string.Empty;
        mZone2Text.text = string.Empty;
        workTime[0].value = 0;
        workTime[1].value = 0;
        workTime[2].value = 0;
        workTime[3].value = 0;
        time_start_end[0].text = string.Empty;
        time_start_end[1].text = string.Empty;
        time_start_end[2].text = string.Empty;
        time_start_end[3].text = string.Empty;

        workZone[0].value = 9;
        workZone[1].value = 9;

        // Options are cleared after the values are reset. StartValues refills them at the next
        // opening, including the time lists that it does not clear itself.
        workZone[0].options.Clear();
        workZone[1].options.Clear();

        workTime[0].options.Clear();
        workTime[1].options.Clear();
        workTime[2].options.Clear();
        workTime[3].options.Clear();

        w_add_menu.SetActive(false);
        menuButtons.SetActive(true);

        DataClass.WorkPoint = 0;
    }
    #endregion

    #region 예약리스트 확인 및 응답
    /// <summary>
    /// Destroys every row tagged Ceo_WorkList_Item, then loads and shows the list for type i. Only
    /// types 2, 3 and 4 send a filter code.
    /// </summary>
    public void WorkListView(int i)
    {
        GameObject[] objs = GameObject.FindGameObjectsWithTag("Ceo_WorkList_Item");
        for (int q = 0; q < objs.Length; q++)
        {
            // Destroy takes effect at the end of the frame. New rows are only created after the
            // load coroutine has waited on two requests.
            Destroy(objs[q]);
        }
        StartCoroutine(Work_Info_Need(i));
    }

    /// <summary>
    /// Loads the job list data in two sequential requests, counts first and then the rows, and then
    /// hands off to CEO_ScrollViewSystem.
    /// </summary>
    IEnumerator Work_Info_Need(int s)
    {
        searchPoint = string.Empty;
        // Today's date as "yyyy-MM-dd" is sent as searchdate with the row request.
        string searchDate = DateTime.Now.ToString("yyyy-MM-dd");

        #region list
        w_work_id.Clear();
        w_work_name.Clear();
        w_work_addr.Clear();
        w_work_sec1.Clear();
        w_work_sec2.Clear();
        w_work_start.Clear();
        w_work_end.Clear();
        w_work_peono.Clear();
        w_work_car.Clear();
        w_work_cnt.Clear();
        w_work_cash.Clear();
        w_work_money.Clear();
        w_work_memo.Clear();
        w_carry_time.Clear();
        w_carry_time2.Clear();
        w_car_count.Clear();
        w_car_count_WorkID.Clear();

        // Every template text starts at "0". Index 9 relies on this when the count loop does not
        // run for the first row.
        for (int i = 0; i < viewItemPrefabTextSet.Length; i++)
        {
            viewItemPrefabTextSet[i].text = "0";
        }

        switch (s)
        {
            case 2: searchPoint = "w2";
                break;
            case 3: searchPoint = "w3";
                break;
            case 4: searchPoint = "w4";
                break;
        }
        #endregion

        #region Now Count Car List
        WWWForm carcount = new WWWForm();
        // The first request returns one row per job, with its approved-driver count in the column
        // "COUNT(b.user_id)" and the job id in "work_id".
        carcount.AddField("waypoint", "work_search");
        carcount.AddField("user_id", DataClass.user_id);
        carcount.AddField("searchpoint", "sendcount_search");
        WWW car = new WWW(DataClass.address + "/Work_list.php", carcount);
        yield return car;
        // The reply "WorkingZone Search false" means there are no rows. Any other reply is parsed
        // as a JSON array, and a null result adds nothing.
        if (car.text != "WorkingZone Search false")
        {
            var crow = (IList)Json.Deserialize(car.text);

            if (crow != null)
            {
                foreach (IDictionary row in crow)
                {
                    w_car_count.Add((string)row["COUNT(b.user_id)"]);
                    w_car_count_WorkID.Add((string)row["work_id"]);
                }
            }
        }
        #endregion

        // The second request returns the jobs themselves for the chosen filter and date. Each
        // row's fields go into the w_ lists at the same index.
        WWWForm surl = new WWWForm();
        surl.AddField("waypoint", "work_search");
        surl.AddField("user_id", DataClass.user_id);
        surl.AddField("searchpoint", searchPoint);
        surl.AddField("searchdate", searchDate);
        WWW sww = new WWW(DataClass.address + "/Work_list.php", surl);
        yield return sww;
        if (sww.text != "WorkingZone Search false")
        {
            var srow = (IList)Json.Deserialize(sww.text);

            if (srow != null)
            {
                foreach (IDictionary row in srow)
                {
                    w_work_id.Add((string)row["work_id"]);
                    w_work_name.Add((string)row["work_name"]);
                    w_work_addr.Add((string)row["work_addr"]);
                    w_work_sec1.Add((string)row["work_sec1"]);
                    w_work_sec2.Add((string)row["work_sec2"]);
                    w_work_start.Add((string)row["work_start"]);
                    w_work_end.Add((string)row["work_end"]);
                    w_work_peono.Add((string)row["work_peono"]);
                    w_work_car.Add((string)row["work_car"]);
                    w_work_cnt.Add((string)row["work_cnt"]);
                    w_work_cash.Add((string)row["work_cash"]);
                    w_work_money.Add((string)row["work_money"]);
                    w_work_memo.Add((string)row["work_memo"]);
                    w_carry_time.Add((string)row["carry_time"]);
                    w_carry_time2.Add((string)row["carry_time2"]);
                }
            }
        }

        CEO_ScrollViewSystem(s);
    }

    /// <summary>
    /// Turns the loaded lists into rows. If both search boxes hold dates, it shows only jobs whose
    /// start falls inside that range; otherwise it shows every loaded job. Each row is made by
    /// writing the template texts and instantiating pre_item under content.
    /// </summary>
    void CEO_ScrollViewSystem(int s)
    {
        typenumber = 0;
        List<string> datelist = new List<string>();
        List<int> money = new List<int>();
        List<string> searchingList = new List<string>();
        money.Clear();
        List<string> loadworkID = new List<string>();
        List<string> loadworkName = new List<string>();
        List<string> loadworkAddr = new List<string>();
        List<string> loadworkSec1 = new List<string>();
        List<string> loadworkSec2 = new List<string>();
        List<string> loadworkStart = new List<string>();
        List<string> loadworkEnd = new List<string>();
        List<string> loadworkPeono = new List<string>();
        List<string> loadworkCar = new List<string>();
        List<string> loadworkCnt = new List<string>();
        List<string> loadworkCash = new List<string>();
        List<string> loadworkMoney = new List<string>();
        List<string> loadworkMemo = new List<string>();
        List<string> loadCarryTime = new List<string>();
        List<string> loadCarryTime2 = new List<string>();

        #region Set Searching Day
        // Both boxes must be filled. With only one box filled, the code falls through to the full
        // list.
        if (searchStart.text != string.Empty && searchEnd.text != string.Empty)
        {
            typenumber = 1;

            // Convert.ToDateTime parses with the current culture and throws on text it cannot
            // read.
            DateTime StartDay = Convert.ToDateTime(searchStart.text);
            DateTime EndDay = Convert.ToDateTime(searchEnd.text);
            List<DateTime> dt = new List<DateTime>();
            // A reversed range is swapped, so "2024-06-10" to "2024-06-01" becomes the 1st to the
            // 10th, with both ends included.
            if (StartDay > EndDay)
            {
                DateTime TempDay = StartDay;
                StartDay = EndDay;
                EndDay = TempDay;
            }

            // Every job start must parse as a date here, not only the starts that fall in range.
            foreach (string i in w_work_start)
            {
                dt.Add(Convert.ToDateTime(i));
            }
            foreach (DateTime i in dt)
            {
                // The range test compares DateTime values, but the string match below needs the
                // stored start to be in "yyyy-MM-dd" form for the job to be picked up.
                if (i >= StartDay && i <= EndDay)
                {
                    datelist.Add(i.ToString("yyyy-MM-dd"));
                }
            }

            // A date appears in datelist once for every job starting on that day, so two jobs on
            // one day each match twice and are added twice. The HashSet step below removes those
            // repeats.
            for (int i = 0; i < w_work_start.Count; i++)
            {
                for (int k = 0; k < datelist.Count; k++)
                {
                    if (w_work_start[i].Equals(datelist[k]))
                    {
                        loadworkID.Add(w_work_id[i].ToString());
                        loadworkName.Add(w_work_name[i].ToString());
                        loadworkAddr.Add(w_work_addr[i].ToString());
                        loadworkSec1.Add(w_work_sec1[i].ToString());
                        loadworkSec2.Add(w_work_sec2[i].ToString());
                        loadworkStart.Add(w_work_start[i].ToString());
                        loadworkEnd.Add(w_work_end[i].ToString());
                        loadworkPeono.Add(w_work_peono[i].ToString());
                        loadworkCar.Add(w_work_car[i].ToString());
                        loadworkCnt.Add(w_work_cnt[i].ToString());
                        loadworkCash.Add(w_work_cash[i].ToString());
                        loadworkMoney.Add(w_work_money[i].ToString());
                        loadworkMemo.Add(w_work_memo[i].ToString());
                        loadCarryTime.Add(w_carry_time[i].ToString());
                        loadCarryTime2.Add(w_carry_time2[i].ToString());
                    }
                }
            }
            for (int i = 0; i < loadworkID.Count; i++)
            {
                // Joined on a control character that no field holds, so a name or memo may hold "/".
                searchingList.Add(string.Join("\u001f", loadworkID[i], loadworkName[i], loadworkAddr[i], loadworkSec1[i], loadworkSec2[i], loadworkStart[i], loadworkEnd[i], loadworkPeono[i], loadworkCar[i], loadworkCnt[i], loadworkCash[i], loadworkMoney[i], loadworkMemo[i], loadCarryTime[i], loadCarryTime2[i]));
            }

            loadworkID.Clear();
            loadworkName.Clear();
            loadworkAddr.Clear();
            loadworkSec1.Clear();
            loadworkSec2.Clear();
            loadworkStart.Clear();
            loadworkEnd.Clear();
            loadworkPeono.Clear();
            loadworkCar.Clear();
            loadworkCnt.Clear();
            loadworkCash.Clear();
            loadworkMoney.Clear();
            loadworkMemo.Clear();
            loadCarryTime.Clear();
            loadCarryTime2.Clear();

            // Duplicate joined rows collapse into one. A HashSet does not promise to keep order,
            // so after this step the rows may no longer follow the server's order.
            searchingList = new List<string>(new HashSet<string>(searchingList));

            for (int i = 0; i < searchingList.Count; i++)
            {
                // Splitting on the same separator restores the fifteen fields in the order they
                // were joined.
                string[] temp = searchingList[i].Split('\u001f');
                loadworkID.Add(temp[0]);
                loadworkName.Add(temp[1]);
                loadworkAddr.Add(temp[2]);
                loadworkSec1.Add(temp[3]);
                loadworkSec2.Add(temp[4]);
                loadworkStart.Add(temp[5]);
                loadworkEnd.Add(temp[6]);
                loadworkPeono.Add(temp[7]);
                loadworkCar.Add(temp[8]);
                loadworkCnt.Add(temp[9]);
                loadworkCash.Add(temp[10]);
                loadworkMoney.Add(temp[11]);
                loadworkMemo.Add(temp[12]);
                loadCarryTime.Add(temp[13]);
                loadCarryTime2.Add(temp[14]);
            }

            for (int i = 0; i < loadworkID.Count; i++)
            {
                #region 차량등록된 요청승인 표시
                // Looks up this job's approved count. A match writes it to index 9 and to
                // DataClass.now_work_carry_cnts, so once all rows are done that DataClass value
                // holds the last row's count.
                for (int k = 0; k < w_car_count_WorkID.Count; k++)
                {
                    checkCnt = 0;
                    if (loadworkID[i].Equals(w_car_count_WorkID[k]))
                    {
                        viewItemPrefabTextSet[9].text = w_car_count[k].ToString();
                        DataClass.now_work_carry_cnts = Convert.ToInt32(viewItemPrefabTextSet[9].text);
                        break;
                    }
                    checkCnt = 2;
                }
                if (checkCnt == 2)
                {
                    viewItemPrefabTextSet[9].text = "0";
                    DataClass.now_work_carry_cnts = Convert.ToInt32(viewItemPrefabTextSet[9].text);
                }
                #endregion
                #region Information
                if (loadworkStart[i] != null)
                {
                    viewItemPrefabTextSet[0].text = loadworkStart[i];
                }
                else
                {
                    viewItemPrefabTextSet[0].text = string.Empty;
                }
                viewItemPrefabTextSet[1].text = string.Empty;

                if (loadCarryTime[i] != null)
                {
                    // Drops the seconds from "HH:mm:ss", so "08:30:00" shows as "08:30".
                    string[] _timeSet = loadCarryTime[i].Split(':');
                    viewItemPrefabTextSet[2].text = _timeSet[0] + ":" + _timeSet[1];
                }
                else
                {
                    viewItemPrefabTextSet[2].text = string.Empty;
                }
                if (loadCarryTime2[i] != null)
                {
                    // "00:00:00" is how an open end is stored, and it shows as the end-of-work
                    // label.
                    if (loadCarryTime2[i] != "00:00:00")
                    {
                        string[] _timeSet = loadCarryTime2[i].Split(':');
                        viewItemPrefabTextSet[3].text = _timeSet[0] + ":" + _timeSet[1];
                    }
                    else if (loadCarryTime2[i] == "00:00:00")
                    {
                        viewItemPrefabTextSet[3].text = "종료 시";
                    }
                }
                else
                {
                    viewItemPrefabTextSet[3].text = string.Empty;
                }
                if (loadworkCar[i] != null)
                {
                    viewItemPrefabTextSet[4].text = loadworkCar[i];
                }
                else
                {
                    viewItemPrefabTextSet[4].text = string.Empty;
                }
                // The approved count shown never exceeds the number of cars needed, so 5 approved
                // with 3 needed shows 3.
                if (Convert.ToInt32(viewItemPrefabTextSet[9].text) > Convert.ToInt32(viewItemPrefabTextSet[4].text))
                {
                    viewItemPrefabTextSet[9].text = viewItemPrefabTextSet[4].text;
                }
                // The count and its object appear only for jobs that have a count, which
                // registration sends only in mode 2.
                if (loadworkCnt[i] != null && loadworkCnt[i] != string.Empty)
                {
                    viewItemPrefabTextSet[5].text = loadworkCnt[i];
                    viewItemPrefabObject[0].SetActive(true);
                }
                else
                {
                    viewItemPrefabTextSet[5].text = string.Empty;
                    viewItemPrefabObject[0].SetActive(false);
                }
                if (loadworkMoney[i] != null)
                {
                    // "#,#" inserts group separators, so 1500000 shows as "1,500,000". A value of
                    // 0 formats as an empty string with this pattern.
                    money.Add(Convert.ToInt32(loadworkMoney[i]));
                    viewItemPrefabTextSet[6].text = money[money.Count - 1].ToString("#,#");
                }
                else
                {
                    viewItemPrefabTextSet[6].text = string.Empty;
                }

                string str_1;

                if (loadworkName[i] != null)
                {
                    str_1 = loadworkName[i];
                }
                else
                {
                    str_1 = string.Empty;
                }

                string str_2;

                if (loadworkAddr[i] != null)
                {
                    str_2 = loadworkAddr[i];
                }
                else
                {
                    str_2 = string.Empty;
                }

                // Shows the name and address on two lines; each still contains the "_" used to
                // join its two boxes.
                viewItemPrefabTextSet[7].text = str_1 + "\n" + str_2;
                if (loadworkMemo[i] != null)
                {
                    viewItemPrefabObject[6].GetComponent<Text>().text = loadworkMemo[i];
                }
                else if (loadworkMemo[i] == null)
                {
                    viewItemPrefabObject[6].GetComponent<Text>().text = " ";
                }

                if (loadworkID[i] != null)
                {
                    viewItemPrefabTextSet[8].text = loadworkID[i];
                }
                else if (loadworkID[i] == null)
                {
                    viewItemPrefabTextSet[8].text = "work_id가 없다. 잘못된 정보임";
                }
                #endregion

                // Types 2 and 3 show objects 3 and 4 and hide object 2, and type 4 does the
                // reverse. Other types leave these objects as the previous row left them.
                switch (s)
                {
                    case 2: viewItemPrefabObject[2].SetActive(false);
                        viewItemPrefabObject[3].SetActive(true);
                        viewItemPrefabObject[4].SetActive(true);
                        break;
                    case 3: viewItemPrefabObject[2].SetActive(false);
                        viewItemPrefabObject[3].SetActive(true);
                        viewItemPrefabObject[4].SetActive(true);
                        break;
                    case 4: viewItemPrefabObject[2].SetActive(true);
                        viewItemPrefabObject[3].SetActive(false);
                        viewItemPrefabObject[4].SetActive(false);
                        break;
                }

                // SetParent keeps the world transform by default, so local position and scale are
                // reset afterwards. Each copy keeps the template text values that were set above.
                list_item = Instantiate(pre_item);
                list_item.transform.SetParent(content.transform);
                list_item.transform.localPosition = new Vector3(0, 0, 0);
                list_item.transform.localScale = new Vector3(1, 1, 1);
            }
        }
        #endregion

        #region Non Setting Day
        // Runs only when the date-range path did not, so a range with no matching job gives an
        // empty list rather than every job.
        if (typenumber == 0)
        {
            // Builds rows the same way as the range path, but reads straight from the w_ lists in
            // server order.
            for (int i = 0; i < w_work_id.Count; i++)
            {
                #region 차량등록된 요청승인 표시
                for (int k = 0; k < w_car_count_WorkID.Count; k++)
                {
                    checkCnt = 0;
                    if (w_work_id[i].Equals(w_car_count_WorkID[k]))
                    {
                        viewItemPrefabTextSet[9].text = w_car_count[k].ToString();
                        DataClass.now_work_carry_cnts = Convert.ToInt32(viewItemPrefabTextSet[9].text);
                        break;
                    }
                    checkCnt = 2;
                }
                if (checkCnt == 2)
                {
                    viewItemPrefabTextSet[9].text = "0";
                    DataClass.now_work_carry_cnts = Convert.ToInt32(viewItemPrefabTextSet[9].text);
                }
                #endregion

                if (w_work_start[i] != null)
                {
                    viewItemPrefabTextSet[0].text = w_work_start[i];
                }
                else
                {
                    viewItemPrefabTextSet[0].text = string.Empty;
                }
                viewItemPrefabTextSet[1].text = string.Empty;

                if (w_carry_time[i] != null)
                {
                    string[] _timeSet = w_carry_time[i].Split(':');
                    viewItemPrefabTextSet[2].text = _timeSet[0] + ":" + _timeSet[1];
                }
                else
                {
                    viewItemPrefabTextSet[2].text = string.Empty;
                }
                if (w_carry_time2[i] != null)
                {
                    if (w_carry_time2[i] != "00:00:00")
                    {
                        string[] _timeSet = w_carry_time2[i].Split(':');
                        viewItemPrefabTextSet[3].text = _timeSet[0] + ":" + _timeSet[1];
                    }
                    else if (w_carry_time2[i] == "00:00:00")
                    {
                        viewItemPrefabTextSet[3].text = "종료 시";
                    }
                }
                else
                {
                    viewItemPrefabTextSet[3].text = string.Empty;
                }
                if (w_work_car[i] != null)
                {
                    viewItemPrefabTextSet[4].text = w_work_car[i];
                }
                else
                {
                    viewItemPrefabTextSet[4].text = string.Empty;
                }
                if (Convert.ToInt32(viewItemPrefabTextSet[9].text) > Convert.ToInt32(viewItemPrefabTextSet[4].text))
                {
                    viewItemPrefabTextSet[9].text = viewItemPrefabTextSet[4].text;
                }
                if (w_work_cnt[i] != null && w_work_cnt[i] != string.Empty)
                {
                    viewItemPrefabTextSet[5].text = w_work_cnt[i];
                    viewItemPrefabObject[0].SetActive(true);
                }
                else
                {
                    viewItemPrefabTextSet[5].text = string.Empty;
                    viewItemPrefabObject[0].SetActive(false);
                }
                if (w_work_money[i] != null)
                {
                    money.Add(Convert.ToInt32(w_work_money[i]));
                    viewItemPrefabTextSet[6].text = money[money.Count - 1].ToString("#,#");
                }
                else
                {
                    viewItemPrefabTextSet[6].text = string.Empty;
                }

                string str_1;

                if (w_work_name[i] != null)
                {
                    str_1 = w_work_name[i];
                }
                else
                {
                    str_1 = string.Empty;
                }

                string str_2;

                if (w_work_addr[i] != null)
                {
                    str_2 = w_work_addr[i];
                }
                else
                {
                    str_2 = string.Empty;
                }

                viewItemPrefabTextSet[7].text = str_1 + "\n" + str_2;
                if (w_work_memo[i] != null)
                {
                    viewItemPrefabObject[6].GetComponent<Text>().text = w_work_memo[i];
                }
                else if (w_work_memo[i] == null)
                {
                    viewItemPrefabObject[6].GetComponent<Text>().text = " ";
                }

                if (w_work_id[i] != null)
                {
                    viewItemPrefabTextSet[8].text = w_work_id[i];
                }
                else if (w_work_id[i] == null)
                {
                    viewItemPrefabTextSet[8].text = "work_id가 없다. 잘못된 정보임";
                }

                switch (s)
                {
                    case 2: viewItemPrefabObject[2].SetActive(false);
                        viewItemPrefabObject[3].SetActive(true);
                        viewItemPrefabObject[4].SetActive(true);
                        break;
                    case 3: viewItemPrefabObject[2].SetActive(false);
                        viewItemPrefabObject[3].SetActive(true);
                        viewItemPrefabObject[4].SetActive(true);
                        break;
                    case 4: viewItemPrefabObject[2].SetActive(true);
                        viewItemPrefabObject[3].SetActive(false);
                        viewItemPrefabObject[4].SetActive(false);
                        break;
                }

                list_item = Instantiate(pre_item);
                list_item.transform.SetParent(content.transform);
                list_item.transform.localPosition = new Vector3(0, 0, 0);
                list_item.transform.localScale = new Vector3(1, 1, 1);
            }
        }
        #endregion

        // The search boxes and the type are cleared, so the next load shows every job unless a new
        // range is typed.
        searchStart.text = string.Empty;
        searchEnd.text = string.Empty;
        typenumber = 0;
    }

    /// <summary>
    /// 건설기계 요청지원 리스트 감시 함수 001 Button
    /// </summary>
    public void List_Item_Prefab_SupportButton(string work_id, string carry_ends, string carry_cnts)
    {
        // The driver-request lists are cleared before the new load so that rows from an earlier
        // job are not mixed in.
        add_list_work_id.Clear();
        add_list_id.Clear();
        add_list_name.Clear();
        add_list_phone.Clear();
        add_list_carno.Clear();
        add_list_caryear.Clear();
        add_list_part.Clear();
        add_list_sec1.Clear();
        add_list_sec2.Clear();
        add_list_state.Clear();
        add_list_sign.Clear();

        // StartCoroutine runs the coroutine up to its first yield, which is the network wait. The
        // DataClass values below are therefore set before any reply is handled.
        StartCoroutine(Request_driver_work_id(work_id));
        carry_end = carry_ends;
        carry_cnt = carry_cnts;


        // The approved count restarts at 0, and Request_driver_work_id adds one for each request
        // with sign "2". The stored job id, end and count let Request_Cancle_ReView reload this
        // same list later.
        DataClass.now_work_carry_cnts = 0;
        DataClass.RequestCancleValue_work_carry_cnts = "0";
        DataClass.RequestCancleValue_work_id = work_id;
        DataClass.RequestCancleValue_work_carry_ends = carry_ends;
        DataClass.RequestCancleValue_work_carry_cnts = carry_cnts;
    }

    /// <summary>
    /// request_driver_work_id
    /// </summary>
    IEnumerator Request_driver_work_id(string work_id)
    {
        // Posts the job id to Driver_record.php and gets back one row per driver request, with the
        // driver's details and the request sign.
        WWWForm sform = new WWWForm();
        sform.AddField("work_id", work_id);
        sform.AddField("waypoint", "request_driver_work_id");
        WWW sww = new WWW(DataClass.address + "/Driver_record.php", sform);
        yield return sww;

        // Object 10 is shown only when DataClass.ListSelectNumber is 1.
        if (DataClass.ListSelectNumber == 1)
        {
            w_AddList_Scroll_Item[10].SetActive(true);
        }
        else
        {
            w_AddList_Scroll_Item[10].SetActive(false);
        }

        if (sww.text != null)
        {
            var srow = (IList)Json.Deserialize(sww.text);

            if (srow != null)
            {
                foreach (IDictionary row in srow)
                {
                    add_list_work_id.Add((string)row["work_id"]);
                    add_list_id.Add((string)row["user_id"]);
                    add_list_name.Add((string)row["user_name"]);
                    add_list_phone.Add((string)row["user_phone"]);
                    add_list_carno.Add((string)row["user_carno"]);
                    add_list_caryear.Add((string)row["user_caryear"]);
                    add_list_part.Add((string)row["user_part"]);
                    add_list_sec1.Add((string)row["user_sec1"]);
                    add_list_sec2.Add((string)row["user_sec2"]);
                    add_list_state.Add((string)row["user_state"]);
                    add_list_sign.Add((string)row["work_sign"]);
                }
            }
        }

        // Requires a GameObject named exactly "UIManager" that carries UImanager.
        // ListMenuControl(1) is called before the rows are built.
        GameObject.Find("UIManager").GetComponent<UImanager>().ListMenuControl(1);


        // Drops requests with sign "0" from all eleven lists. i is stepped back so the entry that
        // moves into slot i is checked too; for example, signs "0", "0", "1" leave only "1".
        for (int i = 0; i < add_list_work_id.Count; i++)
        {
            if (add_list_sign[i] == "0")
            {
                add_list_work_id.Remove(add_list_work_id[i]);
                add_list_id.Remove(add_list_id[i]);
                add_list_name.Remove(add_list_name[i]);
                add_list_phone.Remove(add_list_phone[i]);
                add_list_carno.Remove(add_list_carno[i]);
                add_list_caryear.Remove(add_list_caryear[i]);
                add_list_part.Remove(add_list_part[i]);
                add_list_sec1.Remove(add_list_sec1[i]);
                add_list_sec2.Remove(add_list_sec2[i]);
                add_list_state.Remove(add_list_state[i]);
                add_list_sign.Remove(add_list_sign[i]);
                i--;
            }
        }

        for (int s = 0; s < add_list_work_id.Count; s++)
        {
            // Defaults for each row before the sign switch: objects 7 and 8 shown, 6 and 9 hidden.
            // Signs other than "1", "2" and "3" keep these defaults.
            w_AddList_Scroll_Item[6].SetActive(false);
            w_AddList_Scroll_Item[7].SetActive(true);
            w_AddList_Scroll_Item[8].SetActive(true);
            w_AddList_Scroll_Item[9].SetActive(false);

            w_AddList_Scroll_text[0].text = add_list_carno[s].ToString();
            w_AddList_Scroll_text[1].text = add_list_phone[s].ToString();
            w_AddList_Scroll_text[2].text = add_list_name[s].ToString();
            w_AddList_Scroll_text[3].text = add_list_id[s].ToString();
            w_AddList_Scroll_text[4].text = add_list_work_id[s].ToString();

            // Sign "1" shows object 8. Sign "2" shows object 9 and counts as one approved driver.
            // Sign "3" shows only object 6.
            switch (add_list_sign[s])
            {
                case "1":
                    {
                        w_AddList_Scroll_Item[6].SetActive(false);
                        w_AddList_Scroll_Item[8].SetActive(true);
                        w_AddList_Scroll_Item[9].SetActive(false);
                    }; break;
                case "2":
                    {
                        w_AddList_Scroll_Item[6].SetActive(false);
                        w_AddList_Scroll_Item[8].SetActive(false);
                        w_AddList_Scroll_Item[9].SetActive(true);
                        DataClass.now_work_carry_cnts = DataClass.now_work_carry_cnts + 1;
                    }; break;
                case "3":
                    {
                        w_AddList_Scroll_Item[6].SetActive(true);
                        w_AddList_Scroll_Item[7].SetActive(false);
                        w_AddList_Scroll_Item[8].SetActive(false);
                        w_AddList_Scroll_Item[9].SetActive(false);
                    }; break;
            }


            // Each copy keeps the texts and object states set above for this request, and its
            // transform is reset as for job rows.
            add_list_item = Instantiate(add_item);
            add_list_item.transform.SetParent(addContent.transform);
            add_list_item.transform.localPosition = new Vector3(0, 0, 0);
            add_list_item.transform.localScale = new Vector3(1, 1, 1);
        }
    }

    /// <summary>
    /// Writes a fixed message with blank lines into the panel's first child Text and shows the
    /// panel.
    /// </summary>
    public void CarOverErrorPanel()
    {
        needCarOverErrorPanel.GetComponentInChildren<Text>().text = "더 이상 요청승인을 " + "\n\n\n" + " 할수 없습니다.";
        needCarOverErrorPanel.SetActive(true);
    }

    /// <summary>
    /// Gates approval on the recount done by Request_driver_work_id: it proceeds while
    /// DataClass.now_work_carry_cnts is no more than the needed count stored as text, so 2 approved
    /// with "3" needed passes and 4 does not. Checkpoint "2" approves with sign "2", "3" sends sign
    /// "0", and any other checkpoint does nothing.
    /// </summary>
    public void Request_Work_OK(string w_id, string u_id, string checkpoint)
    {
        // Convert.ToInt32 throws if the stored needed count is not numeric.
        if (DataClass.now_work_carry_cnts <= Convert.ToInt32(DataClass.RequestCancleValue_work_carry_cnts))
        {
            #region 건설기계 요청승인
            switch (checkpoint)
            {
                case "2":
                    StartCoroutine(Request_work(w_id, u_id, "2"));
                    break;
                case "3":
                    StartCoroutine(Request_work(w_id, u_id, "0"));
                    break;
            }
            #endregion
        }
        else if (DataClass.now_work_carry_cnts > Convert.ToInt32(DataClass.RequestCancleValue_work_carry_cnts))
        {
            Debug.Log("총 필요차량을 다 승인하여 더이상 승인할수 없다.");
        }
    }

    /// <summary>
    /// 건설기계 요청승인
    /// </summary>
    private IEnumerator Request_work(string work_id, string user_id, string point)
    {
        // Uses the same dotted timestamp format as work_date.
        string date = DateTime.Now.ToString("yyyy-MM-dd HH.mm.ss");

        WWWForm rok = new WWWForm();
        rok.AddField("work_id", work_id);
        rok.AddField("user_id", user_id);
        rok.AddField("work_sign", point);
        rok.AddField("sign_date", date);
        // carry_cnt is the value passed to List_Item_Prefab_SupportButton, while carry_end comes
        // from DataClass.WorkEndDay rather than the carry_end field.
        rok.AddField("carry_cnt", carry_cnt);
        rok.AddField("carry_end", DataClass.WorkEndDay);
        rok.AddField("waypoint", "request_work_ok");

        WWW wokurl = new WWW(DataClass.address + "/Driver_record.php", rok);
        yield return wokurl;

        // Runs once the reply arrives, whatever its content, so the list is reloaded after every
        // approval or reset.
        Request_Cancle_ReView(point);
    }

    /// <summary>
    /// 건설기계 요청승인·요청취소후 요청승인 새로보기 (the approved count is counted again)
    /// </summary>
    void Request_Cancle_ReView(string value)
    {
        // Only the two signs that Request_Work_OK sends trigger a reload. The old rows are
        // destroyed first, and the list is rebuilt from the values stored in DataClass, which also
        // recounts approvals from 0.
        if (value == "0" || value == "2")
        {
            GameObject[] objs = GameObject.FindGameObjectsWithTag("Ceo_AddOkList_Item");
            for (int q = 0; q < objs.Length; q++)
            {
                Destroy(objs[q]);
            }
            List_Item_Prefab_SupportButton(DataClass.RequestCancleValue_work_id, DataClass.RequestCancleValue_work_carry_ends, DataClass.RequestCancleValue_work_carry_cnts);
        }
    }
    #endregion

    #region 일감 재등록
    public void Re_Add_WorkInfo(string w_id)
    {
        // Clears the thirteen r_ lists so that only the requested job's rows are read.
        r_work_name.Clear();
        r_work_addr.Clear();
        r_work_sec0.Clear();
        r_work_start.Clear();
        r_work_end.Clear();
        r_work_peono.Clear();
        r_work_car.Clear();
        r_work_cnt.Clear();
        r_work_cash.Clear();
        r_work_money.Clear();
        r_work_memo.Clear();
        r_carry_time.Clear();
        r_carry_time2.Clear();

        StartCoroutine(Re_add_work_info(w_id));
    }

    private IEnumerator Re_add_work_info(string work_id)
    {
        WWWForm surl = new WWWForm();
        surl.AddField("user_id", DataClass.user_id);
        // Filter "w5" together with a work_id asks for that one job.
        surl.AddField("searchpoint", "w5");
        surl.AddField("work_id", work_id);
        surl.AddField("waypoint", "work_search");
        WWW sww = new WWW(DataClass.address + "/Work_list.php", surl);
        yield return sww;

        // The menus switch before parsing, so the form is already visible while it is being
        // filled.
        w_WorkList_Menu_.SetActive(false);
        w_add_menu.SetActive(true);
        select_Addmode.SetActive(false);

        if (sww.text != null)
        {
            var srow = (IList)Json.Deserialize(sww.text);

            if (srow != null)
            {
                foreach (IDictionary row in srow)
                {
                    r_work_name.Add((string)row["work_name"]);
                    r_work_addr.Add((string)row["work_addr"]);
                    r_work_sec0.Add((string)row["work_sec0"]);
                    r_work_start.Add((string)row["work_start"]);
                    r_work_end.Add((string)row["work_end"]);
                    r_work_peono.Add((string)row["work_peono"]);
                    r_work_car.Add((string)row["work_car"]);
                    r_work_cnt.Add((string)row["work_cnt"]);
                    r_work_cash.Add((string)row["work_cash"]);
                    r_work_money.Add((string)row["work_money"]);
                    r_work_memo.Add((string)row["work_memo"]);
                    r_carry_time.Add((string)row["carry_time"]);
                    r_carry_time2.Add((string)row["carry_time2"]);
                }
            }
            // re_work_id is set only when a reply text exists. WorkAdd_IE sends it because
            // Re_add_WorkZoneInfo sets WorkPoint to 1.
            re_work_id = work_id;
        }
        Re_add_WorkZoneInfo();
    }

    /// <summary>
    /// Sets WorkPoint to 1, resets the form through StartValues, then overwrites it with the first
    /// row of the r_ lists. The lists are created together with the class, so the null checks pass,
    /// and an empty reply makes index 0 fail.
    /// </summary>
    private void Re_add_WorkZoneInfo()
    {
        DataClass.WorkPoint = 1;
        StartValues();


        if (r_work_name != null)
        {
            // Reverses the "_" join from registration: "A_B" gives "A" and "B". A mode 1 name has
            // no "_", so the second box is emptied.
            string[] temp = r_work_name[0].Split('_');
            workName1.text = temp[0];
            workName2.text = temp.Length > 1 ? temp[1] : string.Empty;
        }
        if (r_work_addr != null)
        {
            string[] temp = r_work_addr[0].Split('_');
            workAddr1.text = temp[0];
            workAddr2.text = temp.Length > 1 ? temp[1] : string.Empty;
        }
        if (r_work_peono != null)
        {
            workPeono.text = r_work_peono[0];
        }
        if (r_work_car != null)
        {
            workCar.text = r_work_car[0];
        }
        if (r_work_cnt != null)
        {
            workCnt.text = r_work_cnt[0];
        }
        if (r_work_cash != null)
        {
            // Reapplies the stored pay mode so the count input and the labels match it.
            SelectWorkAddMode(Convert.ToInt32(r_work_cash[0]));
        }
        if (r_work_money != null)
        {
            workMoney.text = r_work_money[0];
        }
        if (r_work_memo != null)
        {
            workMemo.text = r_work_memo[0];
        }
        if (r_work_sec0 != null)
        {
            // Reverses the "top-sub" join, so "3-1" selects top index 3 and sub index 1.
            string[] temp = r_work_sec0[0].Split('-');
            workZone[0].value = Convert.ToInt32(temp[0]);
            workZone[1].value = Convert.ToInt32(temp[1]);
        }
        if (r_carry_time != null)
        {
            // Maps "HH:mm:ss" back to option indexes: "14:30:00" gives hour index 14 and minute
            // index 30/10+1 = 4, which is "30". A minute of 45 gives index 5, which is "40".
            string[] temp = r_carry_time[0].Split(':');
            workTime[0].value = Convert.ToInt32(temp[0]);
            workTime[1].value = Convert.ToInt32(temp[1]) / 10 + 1;
        }
        if (r_carry_time2 != null)
        {
            if (r_carry_time2[0] != "00:00:00")
            {
                string[] temp = r_carry_time2[0].Split(':');
                workTime[2].value = Convert.ToInt32(temp[0]);
                workTime[3].value = Convert.ToInt32(temp[1]) / 10 + 1;
            }
            else if (r_carry_time2[0] == "00:00:00")
            {
                // Indexes 25 and 7 are the end-of-work options appended last to the end hour and
                // end minute lists.
                workTime[2].value = 25;
                workTime[3].value = 7;
            }
        }
    }

    #endregion

    #region DriverInfoLink
    public void RequestedDriverInfo(string d_id)
    {
        // Loads and shows the job history for driver d_id.
        StartCoroutine(DriverInfoLink(d_id));
    }

    /// <summary>
    /// 기사 프로필
    /// </summary>
    IEnumerator DriverInfoLink(string driver_id)
    {
        // Local lists, kept parallel by index, for the owner's jobs returned by the first request.
        List<string> info_name = new List<string>();
        List<string> info_start = new List<string>();
        List<string> info_end = new List<string>();
        List<string> info_cnt = new List<string>();
        List<string> info_money_type = new List<string>();
        List<string> info_money = new List<string>();
        List<string> info_work_id = new List<string>();
        List<int> money = new List<int>();

        List<string> driverinfo_work_id = new List<string>();
        #region work_search
        WWWForm wurl = new WWWForm();
        wurl.AddField("user_id", DataClass.user_id);
        wurl.AddField("waypoint", "work_search");
        // Filter "w1" returns the owner's jobs; the driver's job ids come from the second request.
        wurl.AddField("searchpoint", "w1");
        WWW www = new WWW(DataClass.address + "/Work_list.php", wurl);
        yield return www;

        if (www.text != null)
        {
            var row = (IList)Json.Deserialize(www.text);
            if (row != null)
            {
                foreach (IDictionary rows in row)
                {
                    info_work_id.Add((string)rows["work_id"]);
                    info_name.Add((string)rows["work_name"]);
                    info_start.Add((string)rows["work_start"]);
                    info_end.Add((string)rows["work_end"]);
                    info_cnt.Add((string)rows["work_cnt"]);
                    info_money_type.Add((string)rows["work_cash"]);
                    info_money.Add((string)rows["work_money"]);
                }
            }
        }
        #endregion

        #region Driver_self_info
        WWWForm surl = new WWWForm();
        surl.AddField("user_id", driver_id);
        surl.AddField("waypoint", "driver_self_info");
        WWW sww = new WWW(DataClass.address + "/Driver_record.php", surl);
        yield return sww;

        if (sww.text != null)
        {
            var srow = (IList)Json.Deserialize(sww.text);
            if (srow != null)
            {
                foreach (IDictionary srows in srow)
                {
                    driverinfo_work_id.Add((string)srows["work_id"]);
                }
            }
        }
        #endregion

        // Adds one row for each owner job whose id appears in the driver's list, so a job listed
        // twice for the driver produces two rows.
        driverInfoScrollview.SetActive(true);
        for (int w = 0; w < info_work_id.Count; w++)
        {
            // Every job's money is parsed, matched or not, so money[w] stays aligned with
            // info_work_id[w]. A non-numeric amount throws.
            money.Add(Convert.ToInt32(info_money[w]));
            for (int i = 0; i < driverinfo_work_id.Count; i++)
            {
                if (info_work_id[w].Equals(driverinfo_work_id[i]))
                {
                    // Only the part before the first "_", which is the first name box, is shown.
                    string[] temp = info_name[w].Split('_');
                    d_Info_text[1].text = temp[0];
                    d_Info_text[2].text = info_start[w];
                    // The count objects are hidden for jobs that have no count.
                    if (info_cnt[w] == string.Empty)
                    {
                        d_info_obj[0].SetActive(false);
                        d_info_obj[1].SetActive(false);
                        d_Info_text[3].text = string.Empty;
                    }
                    else if (info_cnt[w] != string.Empty)
                    {
                        d_info_obj[0].SetActive(true);
                        d_info_obj[1].SetActive(true);
                        d_Info_text[3].text = info_cnt[w];
                    }
                    // Uses the same "#,#" grouping as the job list.
                    d_Info_text[4].text = money[w].ToString("#,#");

                    list_item = Instantiate(driverInfoItem);
                    list_item.transform.SetParent(driverInfoContent.transform);
                    list_item.transform.localPosition = new Vector3(0, 0, 0);
                    list_item.transform.localScale = new Vector3(1, 1, 1);
                }
            }
        }
    }
    #endregion

    #region GPS Link
    public void GPSGroupON(string w_id, string u_id)
    {
        // Shows the map group, then starts fetching the driver's position and details.
        gpsGroup.SetActive(true);
        StartCoroutine(GPSCheck(w_id, u_id));
    }

    IEnumerator GPSCheck(string work_id, string user_id)
    {
        float lon = 0;

        List<string> locationList = new List<string>();
        List<string> CarNumber = new List<string>();
        List<string> DriverName = new List<string>();
        List<string> DriverPhone = new List<string>();


        WWWForm GPSurl = new WWWForm();
        // The first request returns the driver's stored position for this job as "lat_lon" text.
        // The reply "no" means no position is stored.
        GPSurl.AddField("work_id", work_id);
        GPSurl.AddField("user_id", user_id);
        GPSurl.AddField("waypoint", "driver_gps");
        WWW l_url = new WWW(DataClass.address + "/User_info.php", GPSurl);
        yield return l_url;


        if (l_url.text != "no")
        {
            var row = (IList)Json.Deserialize(l_url.text);

            if (row != null)
            {
                foreach (IDictionary rows in row)
                {
                    locationList.Add((string)rows["user_gps"]);
                }
            }
        }
        else if (l_url.text == "no")
        {
            Debug.Log("휴식중");
        }

        // The second request fills the three driver texts from the first returned row.
        WWWForm Durl = new WWWForm();
        Durl.AddField("user_id", user_id);
        Durl.AddField("waypoint", "gps_driver_info");
        WWW d_url = new WWW(DataClass.address + "/User_info.php", Durl);
        yield return d_url;
        if (d_url.text != "no")
        {
            var row = (IList)Json.Deserialize(d_url.text);

            if (row != null)
            {
                foreach (IDictionary rows in row)
                {
                    CarNumber.Add((string)rows["user_carno"]);
                    DriverName.Add((string)rows["user_name"]);
                    DriverPhone.Add((string)rows["user_phone"]);
                }
            }
            driverInfoText[0].text = "차량 번호 :  " + CarNumber[0].ToString();
            driverInfoText[1].text = "이       름 :  " + DriverName[0].ToString();
            driverInfoText[2].text = "연  락  처 :  " + DriverPhone[0].ToString();
        }
        else if (d_url.text == "no")
        {
            Debug.Log("잘못된 검색값");
        }



        if (locationList.Count == 0) yield break;   // 휴식중: no position, no map
        // Device location is started with 10 m desired accuracy and a 1 m update distance, and
        // stopped once the map arrives. The map itself uses the stored position, not the device's.
        Input.location.Start(10, 1.0f);

        // For example, "10.5_20.25" gives latitude 10.5 and longitude 20.25. float.Parse follows
        // the current culture's decimal mark.
        string[] temp = locationList[0].Split('_');
        float lat = float.Parse(temp[0]);
        lon = float.Parse(temp[1]);

        // A Google Static Maps request centred on that point with a marker on it, at the zoom
        // level held in zoom and 600 by 600 pixels.
        url = "https://maps.googleapis.com/maps/api/staticmap?center=" + lat + "," + lon + "&zoom=" + zoom + "&size=600x600&markers=color:blue%7Clabel:C%7C" + lat + "," + lon + "&key=YOUR_GOOGLE_MAPS_API_KEY";
        WWW www = new WWW(url);
        yield return www;
        // Requires a Renderer on gps_RawImage; the downloaded image becomes that material's main
        // texture.
        gps_RawImage.GetComponent<Renderer>().material.mainTexture = www.texture;
        Input.location.Stop();
        yield return null;

    }

    public void GPSGroupOFF()
    {
        // Stops location services, stops the coroutine by name and hides the map group.
        Input.location.Stop();
        StopCoroutine("GPSCheck");
        Input.location.Stop();
        gpsGroup.SetActive(false);
    }
    #endregion

    #region test place ToOverSeas get
    /// <summary>
    /// url holds the last map request, and zoom is the Static Maps zoom level used in it.
    /// </summary>
    string url = string.Empty;
    int zoom = 18;
    #endregion

    /// <summary>
    /// Parallel lists for the job being re-registered. Re_add_WorkZoneInfo reads only index 0 of
    /// each.
    /// </summary>
    private List<string> r_work_name = new List<string>();
    private List<string> r_work_addr = new List<string>();
    private List<string> r_work_sec0 = new List<string>();
    private List<string> r_work_start = new List<string>();
    private List<string> r_work_end = new List<string>();
    private List<string> r_work_peono = new List<string>();
    private List<string> r_work_car = new List<string>();
    private List<string> r_work_cnt = new List<string>();
    private List<string> r_work_cash = new List<string>();
    private List<string> r_work_money = new List<string>();
    private List<string> r_work_memo = new List<string>();
    private List<string> r_carry_time = new List<string>();
    private List<string> r_carry_time2 = new List<string>();
}
