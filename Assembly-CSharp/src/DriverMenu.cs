/*
 * Runs the driver screens by posting forms to the server's PHP endpoints and parsing the JSON
 * replies with MiniJSON into parallel list fields. It then builds list rows by writing one row's
 * values into shared template Text slots and cloning the d_item or driverInfoItem_D prefab. The
 * work-site path goes WorkZonListButtonPlay, then Driver_workzonlist and Driver_WorkCheck, then
 * WorkZoneView. Index i in every D_work_* list means the same site. ListReSet must run before a
 * new fetch because the lists only grow and are indexed together. A separate coroutine reports the
 * device position, and DriverInfoLink builds the approved-work and earnings history with optional
 * company and date filters.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using System.Linq;
using System;
using UnityEngine.UI;

public class DriverMenu : MonoBehaviour {
    //-------------------------------------------------------------------
    //----------DriverMenu Start----------
    //--View.cs 사용
    public GameObject[] driverViewItem;
    /// <summary>
    /// Template text slots written before each clone is made. Indices 0 to 9 hold the start date,
    /// car count, carry time range, cnt, money, memo and contact, work_id, applicant count, sec0
    /// and company name. ListReSet sets every slot back to "0".
    /// </summary>
    public Text[] driverViewItemText;
    public RectTransform driverContent;
    /// <summary>
    /// Prefab cloned once for each work site that is shown. Each clone is parented under
    /// driverContent.
    /// </summary>
    public GameObject d_item;
    //리스트 템플릿 (show workSearch Result /Work Start Menu)
    private GameObject list_Item;
    // ------ Driver Work History---------
    public GameObject driverInfoScrollview_D;
    /// <summary>
    /// Prefab cloned once for each history row. Each clone is parented under driverInfoContent_D.
    /// </summary>
    public GameObject driverInfoItem_D;
    public RectTransform driverInfoContent_D;
    /// <summary>
    /// Slots 1 to 4 receive company, work day, count and money before each history row is cloned.
    /// </summary>
    public Text[] driverInfoText;
    public GameObject[] driverInfoObject;

    // ------ Driver Work History End---------
    //-------------------------------------------------------------------
    //----------GPS System------------------
    private float latitude;
    /// <summary>
    /// Filled by GPS_System from the location service's last sample, then sent to the server.
    /// </summary>
    private float longitude;
    public Text locationTest_Text;
    // ------------------

   // -------------------------------------------------------------------
    //-------------------------------------------------------------------
    //----------driver Info Menu(All)----------
    //----------DriverBukmark Value----------
    public GameObject DateSearchGroup_obj;                                      //work HistorySearch Button
    public GameObject workHistorySearchImage;                                   // work Histroy image
    //----------DriverBukmark Value----------
    //----------Driver Work History  Value----------
    public InputField reminameInputfield;                                     //driver work histroy compny name Search
    public InputField startDate;
    public InputField endDate;
    /// <summary>
    /// Copied from DriverInfoLink's arguments. An empty remiName skips the company filter, and the
    /// date filter needs both searchStart and searchEnd to be non-empty.
    /// </summary>
    private string remiName;
    private string searchStart;
    private string searchEnd;
    private string day_now;
    //----------Driver Work History  Value----------
   
    //----------driver Info Menu(All) End----------
    // -------------------------------------------------------------------


    //-------------------------------------------------------------------
    //------------ 드라이버 UI 교체 버튼-----------
    public GameObject[] driver_UIButton;
    //------------ 드라이버 UI 교체 버튼 끝-----------
    //-------------------------------------------------------------------


   
    //DriverMenu Point Value
    private int point_WorkZonListButtonPlay;
    // buttonPlayCheck point
    
    //-------------------------------------------------------------------
    //view.cs배열로 전달할 값 (공사현장 리스트)
    List<string> D_work_id = new List<string>();
    /// <summary>
    /// Entry i of every D_work_* and D_carry_time* list comes from the same JSON object, so these
    /// lists must be filled and cleared together.
    /// </summary>
    List<string> D_work_name = new List<string>();
    List<string> D_work_addr = new List<string>();
    List<string> D_work_sec0 = new List<string>();
    List<string> D_work_sec1 = new List<string>();
    List<string> D_work_sec2 = new List<string>();
    List<string> D_work_start = new List<string>();
    List<string> D_work_end = new List<string>();
    List<string> D_work_peono = new List<string>();
    List<string> D_work_car = new List<string>();
    List<string> D_work_cnt = new List<string>();
    List<string> D_work_cash = new List<string>();
    List<string> D_work_money = new List<string>();
    List<string> D_work_memo = new List<string>();
    List<string> D_carry_time = new List<string>();
    List<string> D_carry_time2 = new List<string>();
    /// <summary>
    /// Holds work_money parsed to int. WorkZoneView appends one entry for each row with non-null
    /// money and reads it back to format it with thousands separators.
    /// </summary>
    List<int> d_work_money_i = new List<int>();
    //view.cs배열로 전달 끝

    // 기사님 신청 info
    List<string> check_request = new List<string>();
    /// <summary>
    /// Parallel lists from the check_driverwork reply: work_id, work_sign and user_id of each
    /// application this driver made. WorkZoneView matches them to sites by work_id.
    /// </summary>
    List<string> check_request_sign = new List<string>();
    List<string> check_request_user_id = new List<string>();

    /// <summary>
    /// Parallel lists from the check_work_drivercount reply: the applicant count and the work_id it
    /// belongs to, for every site in the region.
    /// </summary>
    List<string> count_work_drivercount = new List<string>();
    List<string> count_work_work_id = new List<string>();
    /// <summary>
    /// Holds the work_sign of the driver's matching application for the current row. 0 means none
    /// was found, and 1, 2 or 3 choose which status item the switch in WorkZoneView shows.
    /// </summary>
    int check;                                                    // work zone driver  request count
    /// <summary>
    /// Set to 1 when the current row's work_id appears in the count lists. If it stays 0, the
    /// applicant slot falls back to "0".
    /// </summary>
    int checkCount;

    /// <summary>
    /// Built for each row and joined into driverViewItemText[5] as a labelled memo and a labelled
    /// contact line.
    /// </summary>
    string memo_workname;
    string memo_peono;
    List<int> workZonCount = new List<int>();                     //views work list count object delete




    void Start()
    { 
        
    }



    //--------ListReset------------
    public void AllReset()
    {
        // ListReSet already destroys Driver_WorkList_Item and Driver_Info_Item objects. The loops
        // below repeat the first tag and add Ceo_WorkList_Item. FindGameObjectsWithTag returns
        // only active objects.
        ListReSet();

        GameObject[] removeItem = GameObject.FindGameObjectsWithTag("Driver_WorkList_Item");        // Instantiate으로 만든 view.cs 공사현장 오브젝트들 삭제
        for (int i = 0; i < removeItem.Length; i++)                               // work zone item delete
        {
            Destroy(removeItem[i]);
        }
        GameObject[] removeItem_Co = GameObject.FindGameObjectsWithTag("Ceo_WorkList_Item");      // Instantiate으로 만든 view.cs 캐포 오브젝트들 삭제                             // work zone item delete
        for (int i = 0; i < removeItem_Co.Length; i++)                              // work zone item delete
        {
            Destroy(removeItem_Co[i]);
        }

        //remiconWork JObproobam
        startDate.text = string.Empty;
        // Clears the date filter inputs that DriverInfoLink reads through RequestedDriverInfo.
        endDate.text = string.Empty;

        workZonCount.Clear();

        //remiconWork JObproobam End
    }

    //---------GPS Start--------
    public void DriverGPS_Start()
    {
        // Started by name so that DriverGPS_Stop can stop it with the same string.
        // StopCoroutine(string) only stops coroutines that were started by name. StartCoroutine
        // runs the coroutine up to its first yield before returning, so the coroutine's own Start
        // call, and its first read when the service is already running, happen before the next
        // line.
        StartCoroutine("GPS_System");
        // Asks for 10 m desired accuracy and a 1 m update distance.
        Input.location.Start(10f,1f);
    }
    //---------GPS Stop--------
    public void DriverGPS_Stop()
    {
        // Stops the name-started coroutine and the location service.
        StopCoroutine("GPS_System");
        Input.location.Stop();
    }
    
    //---------------------------------------------------------
    //---------GPS system  Start--------
    IEnumerator GPS_System()
    {
                  
         //GPS
        Input.location.Start(10, 1);
        // Waits until the service runs, then reads the sample it delivered most recently.
        while (Input.location.status != LocationServiceStatus.Running) yield return null;
        latitude = Input.location.lastData.latitude;
        longitude = Input.location.lastData.longitude;
        // The time part uses dots instead of colons as separators.
        string udate = System.DateTime.Now.ToString("yyyy-MM-dd HH.mm.ss");
        // Sent as latitude, an underscore, then longitude. For example, lat 12.5 and lon 45.25
        // give "12.5_45.25".
        string D_location = latitude.ToString() + "_" + longitude.ToString();
        WWWForm sform = new WWWForm();                                  // waypoint details => (user_id , user_gps)
        sform.AddField("user_id", DataClass.user_id);
        sform.AddField("user_gps", D_location);
        sform.AddField("gps_date", udate);
        // Every request in this class posts a waypoint field that names the action, along with
        // that action's data.
        sform.AddField("waypoint", "lat_lon");
        WWW cww = new WWW(DataClass.address + "/User_info.php", sform);
        // The reply is never read. After it arrives the coroutine waits 2 seconds and ends, so
        // each start sends one position.
        yield return cww;
          
        yield return new WaitForSeconds(2);
        
        
    }
    //---------GPS system  End--------
    //---------------------------------------------------------





    //----------------Menu Select Reset Start----------------
    //--공사현장 리스트 view.cs 뷰 전달 리스트, 공사현장 오브젝트들 , workzoncount------------
    private void ListReSet()
    {
        // view.cs배열로 전달
        D_work_id.Clear();
        D_work_name.Clear();
        D_work_addr.Clear();
        D_work_sec0.Clear();
        D_work_sec1.Clear();
        D_work_sec2.Clear();
        D_work_start.Clear();
        D_work_end.Clear();
        D_work_peono.Clear();
        D_work_car.Clear();
        D_work_cnt.Clear();
        D_work_cash.Clear();
        D_work_money.Clear();
        D_work_memo.Clear();
        D_carry_time.Clear();
        D_carry_time2.Clear();
        d_work_money_i.Clear();
        // view.cs배열로 전달 끝

        // 기사님 신청 info
        check_request.Clear();
        check_request_sign.Clear();
        check_request_user_id.Clear();

        count_work_drivercount.Clear();
        count_work_work_id.Clear();

        //-------Hard coding--------
        var count = driverViewItemText.Length;
        // Every template slot is reset to "0", including text slots such as memo and company name,
        // before the next row overwrites them.
        for (var i = 0; i < count; i++)
        {
            driverViewItemText[i].text = "0";
        }
        workZonCount.Clear();
        //-------Hard coding--------
        GameObject[] removeItem = GameObject.FindGameObjectsWithTag("Driver_WorkList_Item");        // Instantiate으로 만든 view.cs 오브젝트들 삭제
        for (int i = 0; i < removeItem.Length; i++)                                      // Instantiate로 만든 오브젝트 삭제
        {
            Destroy(removeItem[i]);
        }

        // History rows are removed here too. This is why RequestedDriverInfo can call ListReSet
        // right after starting the history coroutine.
        GameObject[] removeItem_WorkHistory = GameObject.FindGameObjectsWithTag("Driver_Info_Item");        // Instantiate으로 만든 view.cs 오브젝트들 삭제
        for (int i = 0; i < removeItem_WorkHistory.Length; i++)                                      // Instantiate로 만든 오브젝트 삭제
        {
            Destroy(removeItem_WorkHistory[i]);
        }
    }
    //----------------Menu Select Reset End----------------






    //------------------Work zon list [공사현장 리스트] Start-------------------
    public void WorkZonListButtonPlay()
    {
        // Re-entry guard. It is set to 1 here and set back to 0 only at the end of WorkZoneView,
        // so taps made while the three requests are running are ignored.
        if (point_WorkZonListButtonPlay==0)
        { 
        point_WorkZonListButtonPlay = 1;
        // Only the date part is sent as searchdate.
        string udate = System.DateTime.Now.ToString("yyyy-MM-dd"); //asp date [system date]           // user date = system not same mini json
        string sec0 = DataClass.user_sec0;                      // sec1 => [권역1] 권역구분 최우선 센터 번호 리스트 뽑을 떄 씀.
        string sec1 = DataClass.user_sec1;                      // sec2 => [권역2] 권역구분 최우선 센터 번호 리스트 뽑을 때 씀.
        // Empties every parallel list and template slot before the new fetch appends to them.
        ListReSet();

        GameObject[] removeItem = GameObject.FindGameObjectsWithTag("Driver_WorkList_Item");        // Instantiate으로 만든 view.cs 오브젝트들 삭제
        for (int i = 0; i < removeItem.Length; i++)                                      // Instantiate로 만든 오브젝트 삭제
        {
            Destroy(removeItem[i]);
        }
        // Marks the work-site list as the current driver screen. ApproveListButton sets 3 instead.
        DataClass.DriverMenu_Point = 2;                 // GPSsystem = Point변수 2.[기사님 구분 변수]
        // The region value sent to the server is sec0. The date and sec1 are also passed along.
        StartCoroutine(Driver_workzonlist(udate, sec0, sec1));
        }
    }

    //---------공사현장 LIST Link-----In The PHP   WorkZonList [공사현장 리스트]-------------
    IEnumerator Driver_workzonlist(string date, string sec0, string sec)
    {
        // 공사 내용 리스트

        WWWForm sform = new WWWForm();
        // Filters the site list to the driver's sec0 region.
        sform.AddField("work_sec0", sec0);                                   // work_sec0 --> 권역 최우선 센터 번호 리스트 
        sform.AddField("searchdate", date);
        sform.AddField("waypoint", "driver_workzonlist");                     // workzonlist
        WWW cww = new WWW(DataClass.address + "/Work_list.php", sform);
        // Each yield waits for its request to finish, so the three requests run one after another
        // and WorkZoneView starts only after all three replies are in.
        yield return cww;
        //카운트 확인
        List<string> All_D_worklist = new List<string>();
        // The server answers with the literal text "false" when there are no rows. Any other reply
        // is parsed as a JSON array of objects.
        if (cww.text != "false")                                              // 가져올 work 리스트가 있으면 
        {
            // A missing key reads as null through the IDictionary indexer. A value that MiniJSON
            // parsed as a number would make a (string) cast throw.
            var vDic = (IList)Json.Deserialize(cww.text);                 // 사용할 원격지 정보 변수 vDic 잠시 생성!  cww.text = Worklist
            if (vDic != null)                                                    // a failed request gives no JSON
            foreach (IDictionary data in vDic)                                   // 원격지 정보 중 for사용 
            {                                                                     // 리스트 view.cs
                D_work_id.Add((string)data["work_id"]);
                D_work_name.Add((string)data["work_name"]);
                D_work_addr.Add((string)data["work_addr"]);
                D_work_sec0.Add((string)data["work_sec0"]);
                D_work_sec1.Add((string)data["work_sec1"]);
                D_work_sec2.Add((string)data["work_sec2"]);
                // work_start, work_end and carry_time use ToString instead of a cast, so numeric
                // JSON values are accepted. A JSON null in these fields would throw.
                D_work_start.Add(data["work_start"].ToString());
                D_work_end.Add(data["work_end"].ToString());
                D_work_peono.Add((string)data["work_peono"]);
                D_work_car.Add((string)data["work_car"]);
                D_work_cnt.Add((string)data["work_cnt"]);
                D_work_cash.Add((string)data["work_cash"]);
                D_work_money.Add((string)data["work_money"]);
                D_work_memo.Add((string)data["work_memo"]);
                D_carry_time.Add(data["carry_time"].ToString());
                D_carry_time2.Add((string)data["carry_time2"]);
            }
        }
        else
        {
            Debug.Log("권역이 일치하는 공사현장 없음");                //view.cs로 넘겨줄 공사 내용 끝
        }


        yield return StartCoroutine(Driver_WorkCheck());

        WorkZoneView();                                                  // workzone [view.cs]
    }

    // The driver's applications and the approved counts, which WorkZoneView matches to each row;
    // both site lists run it before WorkZoneView.
    IEnumerator Driver_WorkCheck()
    {
        //view.cs 신청 관련 작업
        WWWForm durl = new WWWForm();                                       // waypoint details => (user_id)
        // Fetches every application by this user, with its work_sign status, for matching in
        // WorkZoneView.
        durl.AddField("user_id", DataClass.user_id);
        durl.AddField("waypoint", "check_driverwork");                     // workzonlist
        WWW dww = new WWW(DataClass.address + "/Driver_record.php", durl);
        yield return dww;

        // With no applications the check_request lists stay empty, so check stays 0 for every
        // site.
        if (dww.text != "false")                                              // 가져올 work 리스트가 있으면 
        {
            var vDic = (IList)Json.Deserialize(dww.text);                 // 사용할 원격지 정보 변수 vDic 잠시 생성!  cww.text = Worklist

            if (vDic != null)                                                    // a failed request gives no JSON
            foreach (IDictionary data in vDic)                                   // 원격지 정보 중 for사용 
            {
                check_request.Add((string)data["work_id"]);
                check_request_sign.Add((string)data["work_sign"]);
                check_request_user_id.Add((string)data["user_id"]);
               
            }
        }
        else                                                       // 없으면 log
        {
            Debug.Log("기록상 신청한 현장이 없음");
        }
        //view.cs 신청 관련 작업 끝

        //공사현장 신청 인원 카운트
        WWWForm dcount = new WWWForm();            // waypoint => workcount
        // Counts are requested for the whole sec0 region, not one site. WorkZoneView matches each
        // count to a row by work_id.
        dcount.AddField("work_sec0", DataClass.user_sec0);
        dcount.AddField("waypoint", "check_work_drivercount");
        WWW www = new WWW(DataClass.address + "/Driver_record.php", dcount);
        yield return www;

        if (www.text != "false")                                              // 가져올 work 리스트가 있으면 
        {
            var vDic = (IList)Json.Deserialize(www.text);                 // 사용할 원격지 정보 변수 vDic 잠시 생성!  cww.text = Worklist

            if (vDic != null)                                                    // a failed request gives no JSON
            foreach (IDictionary data in vDic)                                   // 원격지 정보 중 for사용 
            {
                // The count is read under the key "COUNT(b.user_id)", which has to match the field
                // name in the reply exactly.
                count_work_drivercount.Add((string)data["COUNT(b.user_id)"]);
                count_work_work_id.Add((string)data["work_id"]);

                
            }

        }
        else
        {
            Debug.Log("권역권안의 New 공사현장 발견!");
        }
        //공사현장 신청 인원 카운트 끝
    }
    //---------공사현장 LIST Link-----In The PHP   WorkZonList [공사현장 리스트]-------------
    //------------------Work zon list [공사현장 리스트] End-------------------



    //-----------------Driver_workzonApprove List Va Button [대기중인 공사현장 리스트] Start-----------------
    public void ApproveListButton()
    {
        // The tagged objects are collected before ListReSet. Destroy only takes effect at the end
        // of the frame, so this loop and ListReSet target the same objects.
        GameObject[] removeItem = GameObject.FindGameObjectsWithTag("Driver_WorkList_Item");        // Instantiate으로 만든 오브젝트들 삭제
        ListReSet();
        for (int i = 0; i < removeItem.Length; i++)                                      // Instantiate로 만든 오브젝트 삭제
        {
            Destroy(removeItem[i]);
        }
        // Marks the approval list as the current driver screen.
        DataClass.DriverMenu_Point = 3;
        StartCoroutine(Driver_ApproveList());
    }


    //---------대기중인 현장 Start-----In The PHP    Driver App List [대기중인 현장 리스트]-------------
    IEnumerator Driver_ApproveList()
    {
        // The view_oklist action returns this user's sites together with their work details.
        WWWForm aurl = new WWWForm();                                       // waypoint details => (user_id)
        aurl.AddField("user_id", DataClass.user_id);
        aurl.AddField("waypoint", "view_oklist");                            // waypoint값 = view.cs
        WWW aww = new WWW(DataClass.address + "/Driver_record.php", aurl);
        yield return aww;

        // A "false" reply leaves the parallel lists empty after the reset above.
        if (aww.text != "false")                                              // 가져올 정보리스트 있으면,
        {
            var vDic = (IList)Json.Deserialize(aww.text);                  // 사용할 원격지 정보 변수 vDic 고유 임시 생성 코드) cww.text = Recodelist
            if (vDic != null)                                                    // a failed request gives no JSON
            foreach (IDictionary data in vDic)                                   // 원격지 정보 중 for사용
            {
                //view.cs배열에 전달
                D_work_id.Add((string)data["work_id"]);
                D_work_name.Add((string)data["work_name"]);
                D_work_addr.Add((string)data["work_addr"]);
                D_work_sec0.Add((string)data["work_sec0"]);
                D_work_sec1.Add((string)data["work_sec1"]);
                D_work_sec2.Add((string)data["work_sec2"]);
                // Unlike Driver_workzonlist, every field here uses a string cast, so a numeric
                // JSON value in any of them would throw.
                D_work_start.Add((string)data["work_start"]);
                D_work_end.Add((string)data["work_end"]);
                D_work_peono.Add((string)data["work_peono"]);
                D_work_car.Add((string)data["work_car"]);
                D_work_cnt.Add((string)data["work_cnt"]);
                D_work_cash.Add((string)data["work_cash"]);
                D_work_money.Add((string)data["work_money"]);
                D_work_memo.Add((string)data["work_memo"]);
                D_carry_time.Add((string)data["carry_time"]);
                D_carry_time2.Add((string)data["carry_time2"]);
                //view.cs배열에 전달 끝
            }
        }else                                                       // 없으면 log
        {
            // Logs when the server reports no pending sites.
            Debug.Log("대기중인 공사현장 없음");
        }
          //view.cs배열에 전달 및 정리끝
        yield return StartCoroutine(Driver_WorkCheck());
        WorkZoneView();
    }
    //---------대기중인 현장 End---------In The PHP    driver app List [대기중인 공사현장 리스트]---------
    //-----------------Driver_workzonApprove List Va button [대기중인 공사현장 리스트] End-----------------

    



    //-------------WorkZone Driver View in Unity3D 뷰 올리기 Start-------------

    //-----thtis script view[up] The Title or no ---> Start---------
    private void WorkZoneView()
    {

        // Resets the requested-state item to opaque white with its label before any row is built.
        // Each clone copies the template's state at the moment Instantiate runs.
        var tempImage = driverViewItem[3].GetComponent<RawImage>();
        tempImage.color = new Color(1f, 1f, 1f, 1f);
        var tempText = driverViewItem[3].GetComponentInChildren<Text>();
        tempText.text = "요 청 중";

        driverViewItem[3].SetActive(false);
        //for문 처리주천
        for (int i=0; i<D_work_id.Count;i++)                       // 받아온 공사현장 리스트
        {
            check = 0;     //신청자 체크 리셋 
            // Default visibility: the apply button only. The switch below overrides this from
            // check.
            driverViewItem[2].SetActive(true);   // 신청 하기 버튼 view
            driverViewItem[3].SetActive(false);   // 요청 버튼 view
            driverViewItem[4].SetActive(false);  // 반려 view
            driverViewItem[5].SetActive(false);  // 승인 view
            
            // comtent text select & check
            if(D_work_start[i] != null)
            {
                // Values are written into the shared template before Instantiate, so each clone
                // keeps the values that were current when it was made.
                driverViewItemText[0].text = D_work_start[i];
            }else {driverViewItemText[0].text = string.Empty;}  //  [1]모집날짜[하루단위]

            if(D_work_car[i] != null)
            {
                driverViewItemText[1].text = D_work_car[i];
            }else{driverViewItemText[1].text = string.Empty;}  // [2] 공사현장 기사 모집 인원

            //----- 출근 시간이 legth[배열 3]  출근 시간 , 종료 출근 시간 , (값...)---------
            if(D_carry_time[i] !=null)
            {
                // Times are split on ':' and only hours and minutes are kept. Both strings need at
                // least one ':', or index 1 throws.
                string[] tempCarryTime = D_carry_time[i].Split(':');        // comTime => (출근 시간 , 종료 출근시간)
                string[] tempGetEndTime = D_carry_time2[i].Split(':');
                // For example, "08:30:00" and "17:00:00" show "08:30 ~ 17:00". An end time of
                // "00:00:00" shows the open-end label instead of a time.
                if (tempGetEndTime[0]+":"+tempGetEndTime[1]!="00:00")
                {
                    driverViewItemText[2].text = tempCarryTime[0] + ":" + tempCarryTime[1] + " ~ " + tempGetEndTime[0] + ":" + tempGetEndTime[1]; // [3] 종료 출근 시간
                }else if (tempGetEndTime[0] + ":" + tempGetEndTime[1] == "00:00")
                {
                    driverViewItemText[2].text = tempCarryTime[0] + ":" + tempCarryTime[1] + " ~ " + "종료 시";
                }
            }else {driverViewItemText[2].text = string.Empty;}

            // The count of cars requested goes to slot 3.
            if (D_work_cnt[i]!=null)
            {
                driverViewItemText[3].text = D_work_cnt[i];                     //  [4] 차주 모집 대수
            }else {driverViewItemText[3].text = string.Empty;}

            // work_cash "1" hides items 9 and 10, and "2" shows them. Any other value leaves them
            // as the previous row set them.
            if (D_work_cash[i] == "1")                     // 일당일땐 꺼짐
            {
                driverViewItem[9].SetActive(false);
                driverViewItem[10].SetActive(false); 
            }else if (D_work_cash[i] == "2")               // 탄당일땐 켜짐
            {
                driverViewItem[9].SetActive(true);
                driverViewItem[10].SetActive(true);
            }

            if (D_work_money[i] != null)
            {

                //point문 number [해당 1천원 단위 숫자]

                d_work_money_i.Add(Convert.ToInt32(D_work_money[i]));

                // Formats with thousands separators, so "150000" becomes "150,000". The format
                // "#,#" renders 0 as an empty string.
                driverViewItemText[4].text = d_work_money_i[d_work_money_i.Count - 1].ToString("#,#");
            } else { driverViewItemText[4].text = string.Empty; } 

            if (D_work_memo[i] != null )        // workcheck
            {
                memo_workname = D_work_memo[i];
            }else if(D_work_memo[i] == null)
            {
                memo_workname = string.Empty;
            }

            if (D_work_peono[i] != null)        // workcheck
            {
                memo_peono = D_work_peono[i];                  //  [6] 현장 메모    [조건 건설사]
            }else if(D_work_peono[i] == null)
            {
                memo_peono = string.Empty;
            }

            if (memo_workname != string.Empty)
            {
                memo_workname = "메  모  :  "+memo_workname;
            }

            if (memo_peono != string.Empty)
            {
                memo_peono = "연락처  :  "+memo_peono;
            }
            // The memo slot shows the memo line and the contact line separated by a blank line.
            // Each label is added only when its text is non-empty.
            driverViewItemText[5].text = memo_workname + "\n\n" + memo_peono;
            // View Info Content

            if (D_work_name[i] != null)
            {
                // Only the text before the first '_' of work_name is shown, so "abc_01" shows
                // "abc".
                string[] b_workName = D_work_name[i].Split('_');
                driverViewItemText[9].text = b_workName[0];
            }else if (D_work_name[i] == null)
            {
                driverViewItemText[9].text = " ";
            }

            // comparison value check
            if (D_work_id[i] != null)                                                                                                                // from work Company
            {
                // If the driver has several applications for the same work_id, the last match sets
                // check.
                for(int Number=0; Number<check_request.Count; Number++)
                {
                    if( check_request[Number].Equals(D_work_id[i]))            // recode 와 work 비교한 작업중 Number값
                    {
                        // work_sign must be numeric text, or Convert.ToInt32 throws.
                        check = Convert.ToInt32(check_request_sign[Number]);     // recode driver sign 컬럼에서 값 가져옴.
                    }
                }

                // workzone driver count comparison check  현장모집기사 계수
                driverViewItemText[6].text = D_work_id[i];                                        // work_id
                // Reset for each row so that a site missing from the count reply shows 0
                // applicants.
                checkCount = 0;
                for(int Number =0; Number<count_work_work_id.Count;Number++)
                {
                    if (count_work_work_id[Number].Equals(D_work_id[i]))
                    {
                        checkCount = 1; //올 현장 이용
                        // The last matching count entry wins if a work_id appears more than once.
                        driverViewItemText[7].text = count_work_drivercount[Number].ToString();
                    }
                }
                if(checkCount == 0)
                {
                    driverViewItemText[7].text = "0";
                }
                // workzone driver count comparison check 끝
            }else
            {
                Debug.Log("work_id 가 없음 주의! 재확인 요청");
            }

            if (D_work_sec0 != null)
            {
                driverViewItemText[8].text = D_work_sec0[i];
            }

            // check picks the status item. 0 shows items 1 and 2 (apply), 1 shows item 3, 2 shows
            // item 5 (approved) and 3 shows item 4 (rejected). Any other value keeps the defaults
            // set at the top of the loop.
            switch (check){                                                                                               // driver work rerecord check
                case 0:
                    driverViewItem[1].SetActive(true);
                    driverViewItem[2].SetActive(true);
                    driverViewItem[3].SetActive(false);
                    driverViewItem[4].SetActive(false);
                    driverViewItem[5].SetActive(false);
                    break;
                case 1:
                    driverViewItem[2].SetActive(false);
                    driverViewItem[3].SetActive(true);
                    driverViewItem[4].SetActive(false);
                    driverViewItem[5].SetActive(false);
                    break;
                case 2:
                    driverViewItem[2].SetActive(false);
                    driverViewItem[3].SetActive(false);
                    driverViewItem[4].SetActive(false);
                    driverViewItem[5].SetActive(true);
                    break;
                case 3:

                    driverViewItem[2].SetActive(false);
                    driverViewItem[3].SetActive(false);
                    driverViewItem[4].SetActive(true);
                    driverViewItem[5].SetActive(false);
                    break;
                default:
                    break;
            }

          // work list random value check in start 
          // driver_work_cound >= work_car  == Null;
          // work_car(현장 요구 대수) = D_driverworkCount 
            if (Convert.ToInt32(driverViewItemText[7].text) >  Convert.ToInt32(D_work_car[i]))
            {                                                                                    
                // Caps the applicant count at work_car, so 7 applicants for 5 cars shows 5. The
                // full-site test below then treats over-full sites like full ones.
                driverViewItemText[7].text = D_work_car[i];
            }

          // work list instantiate function
            if (Convert.ToInt32(driverViewItemText[7].text) < Convert.ToInt32(D_work_car[i])) // which company don't started [user spend currently]
            {
                // A site with fewer applicants than work_car, such as 3 of 5, is always listed.
                list_Item = Instantiate(d_item);
                // SetParent keeps the world position by default, so local position and scale are
                // reset afterwards to sit at the content origin with scale 1.
                list_Item.transform.SetParent(driverContent.transform);                          //view.cs rectTransform 초기 값 [0,0,0]으로 맞춤
                list_Item.transform.localPosition = new Vector3(0, 0, 0);
                list_Item.transform.localScale = new Vector3(1, 1, 1);                                    // work list instantiate in menu work search
            }

            // A full site, such as 5 of 5, is listed only when this driver's application has sign
            // 2. Full sites with any other status produce no row.
            if (Convert.ToInt32(driverViewItemText[7].text) == Convert.ToInt32(D_work_car[i]) && check == 2) // instance list = prefab
            {
                list_Item = Instantiate(d_item);
                list_Item.transform.SetParent(driverContent.transform);                     //DriverContent->view.cs  
                list_Item.transform.localPosition = new Vector3(0, 0, 0);
                list_Item.transform.localScale = new Vector3(1, 1, 1);                         // work list instantiate in menu work search
            }
        }
        // Clears the re-entry guard that WorkZonListButtonPlay set.
        point_WorkZonListButtonPlay = 0;
    }
    
    //--------thtis script view[up] He Title or no ---> End------------
    //-------------WorkZone Driver View in Unity3D 뷰 올리기 End-------------
    //------------------------------------------------------------------------
    //-------------------------------------------------------------------------
    //-------[Driver Info]----------[DriverWork&Money History Info]-----Start---------

    public void RequestedDriverInfo(string d_id, string name, string startDate, string endDate)
    {
        // The coroutine runs up to its first request before returning here. ListReSet below
        // therefore clears old rows and lists before any new history row is built.
        StartCoroutine(DriverInfoLink(d_id, name, startDate, endDate));
        ListReSet();
    }

    IEnumerator DriverInfoLink(string driver_id ,string name, string startDate, string endDate)
    {
        // The filters are copied into fields. An empty name skips the company filter.
        remiName = name;
        searchStart = startDate;
        searchEnd = endDate;

        List<string> info_name = new List<string>();
        List<string> info_start = new List<string>();
        List<string> info_end = new List<string>();
        List<string> info_cnt = new List<string>();
        List<string> info_money_type = new List<string>();
        List<string> info_money = new List<string>();
        List<string> info_work_id = new List<string>();
        List<int> money = new List<int>();

        // work_id and work_sign of every record for the given driver. Only entries with sign "2"
        // are moved into driverinfo_work_id.
        List<string> F_driverinfo_work_id = new List<string>(); // all driver record
        List<string> driverinfo_work_id = new List<string>();   // driver work record
        List<string> driverinfo_work_sign = new List<string>(); // all driver record

        // Parallel display columns for approved work, one entry for each matching pair of work row
        // and approved record.
        List<string> All_companyName = new List<string>(); // real driver work record
        List<string> All_workDay = new List<string>(); // real driver work record
        List<string> All_workCnt = new List<string>(); // real driver work record
        List<string> All_workMoney = new List<string>(); // real driver work record

        // work Sign = 2 승인완료----, user_id = 1 // work_cnt 컬럼이랑 조인으로 대수를 셈함.
        //[work_id , 건설사 이름, 조회가능일수 {시작 , 종료}
        //work table request
        WWWForm wurl = new WWWForm();
        // The work list request uses the logged-in DataClass.user_id, while the record request
        // below uses the driver_id argument.
        wurl.AddField("user_id", DataClass.user_id);
        wurl.AddField("waypoint", "work_search");
        wurl.AddField("searchpoint", "w1");
        WWW www = new WWW(DataClass.address + "/Work_list.php", wurl);
        yield return www;

        // Rows from Work_list.php fill the parallel info_* lists by position.
        if (www.text != null)
        {
            var vDic = (IList)Json.Deserialize(www.text);
            if (vDic != null)
            {
                foreach (IDictionary data in vDic)
                {
                    info_work_id.Add((string)data["work_id"]);
                    info_name.Add((string)data["work_name"]);
                    info_start.Add((string)data["work_start"]);
                    info_end.Add((string)data["work_end"]);
                    info_cnt.Add((string)data["work_cnt"]); // 일당/탄당에 따라 체크
                    info_money_type.Add((string)data["work_cash"]); //일당/탄당에 따라 체크
                    info_money.Add((string)data["work_money"]);
                }
            }
        }

        WWWForm surl = new WWWForm();
        surl.AddField("user_id", driver_id);
        surl.AddField("waypoint", "driver_self_info");
        WWW sww = new WWW(DataClass.address + "/Driver_record.php", surl);
        yield return sww;

        // A "false" reply leaves the record lists empty, so no history rows are built. The scroll
        // view is shown in either case.
        if (sww.text != "false")
        {
            if (sww.text != null)
            {
                var pDic = (IList)Json.Deserialize(sww.text);
                if (pDic != null)
                {
                    foreach (IDictionary data in pDic)
                    {
                        F_driverinfo_work_id.Add((string)data["work_id"]);
                        driverinfo_work_sign.Add((string)data["work_sign"]);
                    }
                }
            }
        }else if(sww.text == "false")
        {
            driverInfoScrollview_D.SetActive(true);
        }
        driverInfoScrollview_D.SetActive(true);

        //---recode driver information------------
        for (int i =0;i<driverinfo_work_sign.Count;i++)
        {
            // Only records with sign "2" count as worked. In WorkZoneView the same value marks an
            // approved application.
            if (driverinfo_work_sign[i].Equals("2"))
            {
                driverinfo_work_id.Add(F_driverinfo_work_id[i]);
            }
        }
        //---

        for (int i = 0; i < info_work_id.Count; i++)
        {
            // money gets an entry for every work row, so money[i] stays aligned with
            // info_money[i]. A non-numeric work_money throws here.
            money.Add(Convert.ToInt32(info_money[i]));
            // Each approved record that matches the row adds one entry. A work_id approved twice
            // therefore gives two identical entries, which are merged only on the date-filter
            // path.
            for (int j = 0; j < driverinfo_work_id.Count; j++)
            {
                if (info_work_id[i].Equals(driverinfo_work_id[j]))
                {
                    string[] temp = info_name[i].Split('_');
                    All_companyName.Add(temp[0]);                       // 건설사
                    All_workDay.Add(info_start[i]);                     //출근
                    // work_cash "1" leaves the count column blank, and "2" copies work_cnt.
                    if (info_money_type[i] == "1")                   // 탄당/일당
                    {
                        All_workCnt.Add(string.Empty);              //탄수
                    }
                    else if (info_money_type[i] == "2")               // 탄당/일당
                    {
                        All_workCnt.Add(info_cnt[i]);                   // 탄수
                    }
                    // Formatted with thousands separators, so 80000 becomes "80,000".
                    All_workMoney.Add(money[i].ToString("#,#"));      // 금액
                }
            }
        }
        List<string> companyname = new List<string>();
        List<string> workday = new List<string>();
        List<string> workcnt = new List<string>();
        List<string> workmoney = new List<string>();
        List<string> workTotalList = new List<string>();
        List<DateTime> convertDay = new List<DateTime>();
        // 0 means no date filter. It becomes 1 when both dates are given, which makes the
        // unfiltered listing at the end skip.
        int typenumber = 0;

        //Manager NAme LINQ
        if (remiName != string.Empty)
        {
            // Keeps entries whose name contains remiName as a case-sensitive substring, so "abc"
            // matches "abcde" but not "ABCde".
            for (int i = 0; i < All_companyName.Count; i++)
            {
                if (All_companyName[i].Contains(remiName))
                {
                    companyname.Add(All_companyName[i]);
                    workday.Add(All_workDay[i]);
                    workcnt.Add(All_workCnt[i]);
                    workmoney.Add(All_workMoney[i]);
                }
            }
            //LINQ Delete
            All_companyName.Clear();
            All_workDay.Clear();
            All_workCnt.Clear();
            All_workMoney.Clear();
            //New List Combiec
            for (int i = 0; i < companyname.Count; i++)
            {
                // The filtered entries are copied back so that both listing paths below read only
                // the All_* lists.
                All_companyName.Add(companyname[i]);
                All_workDay.Add(workday[i]);
                All_workCnt.Add(workcnt[i]);
                All_workMoney.Add(workmoney[i]);
            }

            // The temporary lists are cleared because workday is reused below to collect in-range
            // days.
            companyname.Clear();
            workday.Clear();
            workcnt.Clear();
            workmoney.Clear();
            //Manager NAme LINQ End
        }

            // Both dates must be non-empty to filter by date. If only one field is filled, the
            // unfiltered listing is used.
            if (searchStart != string.Empty && searchEnd != string.Empty)                  // 날짜조회
            {
                typenumber = 1;
                // Convert.ToDateTime parses with the current culture and throws on text it cannot
                // read.
                DateTime dt_start = Convert.ToDateTime(searchStart);
                DateTime dt_end = Convert.ToDateTime(searchEnd);

                // The bounds are inclusive and their order does not matter: a start later than the
                // end is swapped.
                if (dt_start > dt_end)
                {
                    DateTime dt_temp = dt_start;
                    dt_start = dt_end;
                    dt_end = dt_temp;
                }

                foreach (string dt_list in All_workDay)
                {
                    convertDay.Add(Convert.ToDateTime(dt_list));
                }

                foreach (DateTime workLimitDAte in convertDay)
                {
                    if (workLimitDAte >= dt_start && workLimitDAte <= dt_end)
                    {
                        // In-range days are re-formatted as yyyy-MM-dd, so the match below
                        // succeeds only for All_workDay strings already in that exact form.
                        workday.Add(workLimitDAte.ToString("yyyy-MM-dd"));
                    }
                }

                for (int i = 0; i < All_workDay.Count; i++)
                {
                    for (int j = 0; j < workday.Count; j++)
                    {
                        // An entry is added once for each equal day in workday, so repeated days
                        // produce duplicates, which the next step removes.
                        if (All_workDay[i].Equals(workday[j]))
                        {
                            workTotalList.Add(string.Join("\u001f", All_companyName[i], All_workDay[i], All_workCnt[i], All_workMoney[i]));
                        }
                    }
                }

                // The HashSet drops exact duplicate rows. Its order is not guaranteed to follow
                // insertion order.
                workTotalList = new List<string>(new HashSet<string>(workTotalList));

                for (int i = 0; i < workTotalList.Count; i++)
                {
                    // Columns are joined and split on a control character that no field holds, so a
                    // company name may hold '/'.
                    string[] split_workTotalList = workTotalList[i].Split('\u001f');
                    driverInfoText[1].text = split_workTotalList[0];
                    driverInfoText[2].text = split_workTotalList[1];
                    driverInfoText[3].text = split_workTotalList[2];
                    driverInfoText[4].text = split_workTotalList[3];

                    // work list instantiate
                    list_Item = Instantiate(driverInfoItem_D);
                    list_Item.transform.SetParent(driverInfoContent_D.transform);
                    list_Item.transform.localPosition = new Vector3(0, 0, 0);
                    list_Item.transform.localScale = new Vector3(1, 1, 1);
                }
            }

            // The unfiltered path lists every entry that is left after the company filter.
            if (typenumber == 0)
            {

                for (int i = 0; i < All_companyName.Count; i++)
                {
                    driverInfoText[1].text = All_companyName[i].ToString();
                    driverInfoText[2].text = All_workDay[i].ToString();
                    driverInfoText[3].text = All_workCnt[i].ToString();
                    driverInfoText[4].text = All_workMoney[i].ToString();
                    // work list instantiate
                    list_Item = Instantiate(driverInfoItem_D);
                    list_Item.transform.SetParent(driverInfoContent_D.transform);
                    list_Item.transform.localPosition = new Vector3(0, 0, 0);
                    list_Item.transform.localScale = new Vector3(1, 1, 1);
                }
            }
        // Only the company input is cleared here. The date inputs are cleared by AllReset.
        reminameInputfield.text = string.Empty;
    }

    //-------[Driver Info]----------[DriverWork&Money History Info] work Company Name, datee Input Field--Start---------
    public void WorkHistorySearchImageOFF()
    {
        // Hides the date search group and the search image together.
        DateSearchGroup_obj.SetActive(false);
        workHistorySearchImage.SetActive(false);
    }
    //-------[Driver Info]----------[DriverWork&Money History Info] COmpany NAme, datee inputfield---End---------
    //-------[Driver Info]----------[ DriverWork&Money History Info]----End---------
    //-------------------------------------------------------------------------
    //------------------------------------------------------------------------

    //-------------------------------------------------------------------------
    //--------------Driver ListButton 공사현장 버튼/ 대기중인 현장 버튼------------
    public void Driver_ButtonColor_Change(int i)
    {
        // 1 dims button 0 to 20% alpha and shows button 1 fully, 2 does the opposite, and any
        // other value changes nothing.
        switch (i)
        {
            case 1://ListButton page
                driver_UIButton[0].GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.2f);
                driver_UIButton[1].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                break;
            case 2:                                    //Button page
                driver_UIButton[0].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                driver_UIButton[1].GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.2f);
                break;
        }
    }

    //-------------Driver ListButton 공사현장 버튼/ 대기중인 현장 버튼-----------
    //-------------------------------------------------------------------------

}
