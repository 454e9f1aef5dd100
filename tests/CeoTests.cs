// The CEO registers works, lists them, searches, approves applicants, re-registers,
// and looks at a driver's profile and position.
using System;
using Xunit;

public class CeoTests
{
    /// <summary>
    /// Rows is the list used by all three CEO list menus (buttons 2, 3 and 4); Applicants is the
    /// list of drivers who applied to one work.
    /// </summary>
    const string Form = "Canvas/CeoMenu_/WorkAdd/Content/", Rows = "Canvas/CeoMenu_/WorkList/ScrollView/Content/",
        Applicants = "Canvas/CeoMenu_/AddList/Content/", Search = "Canvas/CeoMenu_/WorkList/CompanyHistorySearch";

    /// <summary>
    /// The CEO "boss" has the default region 3-1, the same region that App.Work and App.Driver use.
    /// </summary>
    static App CeoLoggedIn()
    {
        var app = new App();
        app.SignUpCeo("boss");
        app.LogIn("boss");
        return app;
    }

    [Fact]
    public void RegisterWorkNeedsItsFieldsAndStoresTheForm()
    {
        using (var app = CeoLoggedIn())
        {
            // Menu button 1 opens the work form. The mode decides what is stored: mode 2 keeps
            // work_cnt (5) and stores work_cash "2", while mode 1 stores work_cnt null and
            // work_cash "1", as the assertions below show.
            app.Do("press UIManager CeoMenuSelectButton 1", "press Canvas/CeoMenu_ SelectWorkAddMode 2");
            // The form opens on today's date, and workDate[2] holds the day of the month.
            Assert.Contains("workDate[2] <" + DateTime.Today.Day + ">", app.Show(Form));
            // Submitting the empty form opens the money error panel [2].
            app.Do("press Canvas/CeoMenu_ WorkAddButton");
            Assert.Contains("금액을 확인해주십시오", app.Show("Canvas/CeoMenu_/WorkAdd/addErrorPanel[2]"));

            // The stored name becomes "Lee_SiteA", the CEO's typed name and workName2 joined by
            // "_", and the address becomes workAddr1 and workAddr2 joined by "_". With these time
            // choices carry_time is stored as 08:30:00 and carry_time2 as 00:00:00.
            app.Do("type " + Form + "workName2 SiteA", "type " + Form + "workAddr1 Daejeon", "type " + Form + "workAddr2 Road1",
                "choose " + Form + "workTime[0] 8", "choose " + Form + "workTime[1] 4", "choose " + Form + "workTime[2] 25",
                "choose " + Form + "workTime[3] 7", "type " + Form + "workCar 2", "type " + Form + "cntInputObj/workCnt 5",
                "type " + Form + "workMoney 150000", "type " + Form + "workMemo lunch", "press Canvas/CeoMenu_ WorkAddButton");
            // Searching with "w2" and today's date returns the boss's works for today as JSON
            // text.
            var works = app.Post("/Work_list.php", "waypoint", "work_search", "user_id", "boss", "searchpoint", "w2", "searchdate", App.Day(0));
            Assert.Contains("\"work_name\":\"Lee_SiteA\",\"work_addr\":\"Daejeon_Road1\",\"work_sec0\":\"3-1\"", works);
            Assert.Contains("\"work_cnt\":\"5\",\"work_cash\":\"2\",\"work_money\":\"150000\",\"work_memo\":\"lunch\",\"carry_time\":\"08:30:00\",\"carry_time2\":\"00:00:00\"", works);
            // A successful add closes the WorkAdd panel.
            Assert.DoesNotContain("WorkAdd", app.Show("Canvas/CeoMenu_"));

            // A second work in mode 1 with fewer fields filled: the count is null, the memo is
            // empty, and time choices 9 and 1 give 09:00:00.
            app.Do("press UIManager CeoMenuSelectButton 1", "press Canvas/CeoMenu_ SelectWorkAddMode 1", "choose " + Form + "workTime[0] 9",
                "choose " + Form + "workTime[1] 1", "type " + Form + "workCar 1", "type " + Form + "workMoney 200000", "press Canvas/CeoMenu_ WorkAddButton");
            works = app.Post("/Work_list.php", "waypoint", "work_search", "user_id", "boss", "searchpoint", "w2", "searchdate", App.Day(0));
            Assert.Contains("\"work_cnt\":null,\"work_cash\":\"1\",\"work_money\":\"200000\",\"work_memo\":\"\",\"carry_time\":\"09:00:00\",\"carry_time2\":\"00:00:00\"", works);
        }
    }

    [Fact]
    public void ListsShowWorksInProgressRegisteredAndCompleted()
    {
        using (var app = CeoLoggedIn())
        {
            // One work today with its end time at "00:00", one later, one earlier, and one of
            // another CEO; one driver is approved (code 2) on today's work.
            app.Work("today", App.Day(0), carry2: "00:00");
            app.Work("later", App.Day(3));
            app.Work("before", App.Day(-3));
            app.Work("other", App.Day(0), user: "else");
            app.Driver("kim");
            app.Sign("today", "kim", "2");
            // Menu 2 lists only the boss's works of today, so the later work and the other CEO's
            // work are missing.
            app.Do("press UIManager CeoMenuSelectButton 2");
            var list = app.Show(Rows);
            // Column [3] shows a fixed label instead of a time because carry2 is "00:00"; the
            // later work below, with "17:00", shows the time.
            Assert.Contains("[0] \"" + App.Day(0) + "\"\nviewItemPrefabTextSet[1] \"\"\nviewItemPrefabTextSet[2] \"08:30\"\nviewItemPrefabTextSet[3] \"종료 시\"\nviewItemPrefabTextSet[4] \"2\"", list);
            // Money gets thousands separators (150000 becomes "150,000"), name and address are
            // shown on two lines, and [9] is "1" after one code-2 signing.
            Assert.Contains("[6] \"150,000\"\nviewItemPrefabTextSet[7] \"LeeCo_today\\nDaejeon_Road\"\nviewItemPrefabTextSet[8] \"today\"\nviewItemPrefabTextSet[9] \"1\"", list);
            Assert.DoesNotContain("\"other\"", list);
            Assert.DoesNotContain("\"later\"", list);

            // Menu 3 holds registered works of later days, and menu 4 holds completed past works.
            app.Do("press UIManager BackButton_System", "press UIManager CeoMenuSelectButton 3");
            list = app.Show(Rows);
            Assert.Contains("[3] \"17:00\"", list);
            Assert.Contains("\"later\"", list);
            Assert.DoesNotContain("\"today\"", list);

            app.Do("press UIManager BackButton_System", "press UIManager CeoMenuSelectButton 4");
            list = app.Show(Rows);
            Assert.Contains("\"before\"", list);
            Assert.DoesNotContain("\"today\"", list);
        }
    }

    [Fact]
    public void CompletedListSearchKeepsWorksBetweenTheTwoDatesInEitherOrder()
    {
        using (var app = CeoLoggedIn())
        {
            // The third work is re-registered with a memo, and the completed list later shows that
            // memo in viewItemPrefabObject[6].
            app.Work("january", "2025-01-05");
            app.Work("february", "2025-02-10");
            app.Work("march", "2025-03-20");
            app.Post("/Work_list.php", "waypoint", "work_re_add", "work_id", "march", "work_memo", "2/3 loads");
            // The later date is set into the first slot and the earlier date into the second; the
            // search still keeps february and the 20 March work and drops january.
            app.Do("press UIManager CeoMenuSelectButton 4", "press UIManager CompanyHistoryCall",
                "type " + Search + "/DateSearchGroup/input_F[0] 2025", "type " + Search + "/DateSearchGroup/input_F[1] 3",
                "type " + Search + "/DateSearchGroup/input_F[2] 19", "press " + Search + " PlayDateButton 3",
                "press " + Search + " SelectDateInput 1", "press " + Search + " DateSelectButton",
                "type " + Search + "/DateSearchGroup/input_F[1] 2", "type " + Search + "/DateSearchGroup/input_F[2] 10",
                "press " + Search + " SelectDateInput 2", "press " + Search + " DateSelectButton", "press " + Search + " SearchButton");
            var list = app.Show(Rows);
            Assert.Contains("\"february\"", list);
            Assert.Contains("\"march\"", list);
            Assert.Contains("viewItemPrefabObject[6] \"2/3 loads\"", list);
            Assert.DoesNotContain("\"january\"", list);
            // Running the search closes the search panel.
            Assert.DoesNotContain("CompanyHistorySearch", app.Show("Canvas/CeoMenu_"));
        }
    }

    [Fact]
    public void ApplicantsAreApprovedUpToTheCarsNeededAndCancelled()
    {
        using (var app = CeoLoggedIn())
        {
            // The work needs 2 cars, and three drivers ask for it with code 1.
            app.Work("site", App.Day(0), car: "2");
            foreach (var driver in new[] { "kim", "lee", "park" })
            {
                app.Driver(driver);
                app.Sign("site", driver, "1");
            }
            // Row #0 is the only work of today, and Send_CEOMenu_WorkAdd opens its applicants.
            app.Do("press UIManager CeoMenuSelectButton 2", "press " + Rows + "WorkItem(Clone)#0 Send_CEOMenu_WorkAdd");
            var list = app.Show(Applicants);
            // Each applicant row shows the name in [2] and the id in [3].
            Assert.Contains("w_AddList_Scroll_text[2] \"Nkim\"\nw_AddList_Scroll_text[3] \"kim\"", list);
            Assert.Contains("w_AddList_Scroll_text[3] \"lee\"", list);

            // Approving row #0 twice leaves room for lee to be approved next, so a repeated
            // approval does not take a second car.
            app.Do("press " + Applicants + "AddItem(Clone)#0 Request_Work_OK", "press " + Applicants + "AddItem(Clone)#0 Request_Work_OK");
            Assert.Contains("\"work_id\":\"site\",\"work_sign\":\"2\"", app.Post("/Driver_record.php", "waypoint", "check_driverwork", "user_id", "kim"));
            app.Do("press " + Applicants + "AddItem(Clone)#1 Request_Work_OK");
            Assert.Contains("\"work_sign\":\"2\"", app.Post("/Driver_record.php", "waypoint", "check_driverwork", "user_id", "lee"));
            // With 2 approved out of 2 cars, a third approval opens the CarOver panel and park
            // keeps code 1.
            app.Do("press " + Applicants + "AddItem(Clone)#2 Request_Work_OK");
            Assert.Contains("더 이상 요청승인을", app.Show("Canvas/CeoMenu_/CarOver"));
            Assert.Contains("\"work_sign\":\"1\"", app.Post("/Driver_record.php", "waypoint", "check_driverwork", "user_id", "park"));

            // A cancel sets code 0, and the reloaded list drops that driver while keeping the
            // other.
            app.Do("press " + Applicants + "AddItem(Clone)#0 Request_Work_Cancle");
            Assert.Contains("\"work_sign\":\"0\"", app.Post("/Driver_record.php", "waypoint", "check_driverwork", "user_id", "kim"));
            list = app.Show(Applicants);
            Assert.DoesNotContain("\"kim\"", list);
            Assert.Contains("\"lee\"", list);
        }
    }

    [Fact]
    public void ReRegisterFillsTheFormFromTheWorkAndUpdatesIt()
    {
        using (var app = CeoLoggedIn())
        {
            // A work five days back with end time 17:30 is re-added from the completed list (menu
            // 4).
            app.Work("old", App.Day(-5), carry2: "17:30");
            app.Do("press UIManager CeoMenuSelectButton 4", "press " + Rows + "WorkItem(Clone)#0 WorkInfo_ReAdd");
            var form = app.Show(Form);
            // The stored name is the company, an underscore and "old"; the form fills workName2
            // only with the part after the underscore.
            Assert.Contains("workName2 [old]", form);
            // The stored times 8:30 and 17:30 fill the hour and minute dropdowns.
            Assert.Contains("workTime[0] <8>\nworkTime[1] <30>\nworkTime[2] <17>\nworkTime[3] <30>", form);
            // Submitting keeps the same work id and moves its start to today; the single search
            // result shows the work was updated, not added again.
            app.Do("press Canvas/CeoMenu_ WorkAddButton");
            var works = app.Post("/Work_list.php", "waypoint", "work_search", "user_id", "boss", "searchpoint", "w1");
            Assert.Contains("\"work_id\":\"old\"", works);
            Assert.Contains("\"work_start\":\"" + App.Day(0) + "\"", works);
            Assert.Contains("\"carry_time\":\"08:30:00\",\"carry_time2\":\"17:30:00\"", works);
            Assert.Single(MiniJSON.Json.Deserialize(works) as System.Collections.IList);
        }
    }

    [Fact]
    public void DriverProfileShowsTheApprovedWork()
    {
        using (var app = CeoLoggedIn())
        {
            // The driver is approved on two works, and the profile lists both: the company part of
            // the name, the date, the count 5 and the formatted money.
            app.Work("site", App.Day(0));
            app.Work("earlier", "2025-03-20");
            app.Driver("kim");
            app.Sign("site", "kim", "2");
            app.Sign("earlier", "kim", "2");
            app.Do("press UIManager CeoMenuSelectButton 2", "press " + Rows + "WorkItem(Clone)#0 Send_CEOMenu_WorkAdd",
                "press " + Applicants + "AddItem(Clone)#0 Request_DriverInfo");
            var profile = app.Show("Canvas/CeoMenu_/DriverInfo");
            Assert.Contains("d_Info_text[1] \"LeeCo\"\nd_Info_text[2] \"" + App.Day(0) + "\"\nd_Info_text[3] \"5\"\nd_Info_text[4] \"150,000\"", profile);
            Assert.Contains("d_Info_text[2] \"2025-03-20\"", profile);
        }
    }

    [Fact]
    public void DriverPositionShowsTheDriverAndTheMap()
    {
        using (var app = CeoLoggedIn())
        {
            // The driver's stored position is 36.35_127.38; GPS_START on the applicant row opens a
            // panel with a 600x600 map and the car number "Ckim".
            app.Work("site", App.Day(0));
            app.Driver("kim", "36.35_127.38");
            app.Sign("site", "kim", "2");
            app.Do("press UIManager CeoMenuSelectButton 2", "press " + Rows + "WorkItem(Clone)#0 Send_CEOMenu_WorkAdd",
                "press " + Applicants + "AddItem(Clone)#0 GPS_START");
            var gps = app.Show("Canvas/CeoMenu_/GPS");
            Assert.Contains("Map texture 600x600", gps);
            Assert.Contains("차량 번호 :  Ckim", gps);
            // GPSGroupOFF removes the GPS panel from the CEO menu.
            app.Do("press Canvas/CeoMenu_ GPSGroupOFF");
            Assert.DoesNotContain("GPS", app.Show("Canvas/CeoMenu_"));
        }
    }
}
