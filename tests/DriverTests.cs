// The driver's site list, applying, waiting sites, history, positions, map panel,
// the dropdown scroll and the driver pages.
using System;
using System.Linq;
using Xunit;

public class DriverTests
{
    /// <summary>
    /// Page [0] is the site list, [1] the filter page, [2] the map panel and [3] the history.
    /// </summary>
    const string Menu = "Canvas/DriverMenu_", Sites = Menu + "/driverInfoMenu_[0]/Content/", Filter = Menu + "/driverInfoMenu_[1]/";

    /// <summary>
    /// The driver kim is stored with position "1_2" and is in region 3-1; Driver_UI_System 1 opens
    /// the site page.
    /// </summary>
    static App DriverLoggedIn()
    {
        var app = new App();
        app.Driver("kim", "1_2");
        app.LogIn("kim");
        app.Do("press UIManager Driver_UI_System 1");
        return app;
    }

    /// The part of a list that shows one row, found by its work id.
    static string Row(string list, string work)
    {
        // Each cloned row's name contains "(Clone)", so splitting on it gives one chunk per row.
        // Single fails when no chunk, or more than one, contains the quoted id.
        return list.Split(new[] { "(Clone)" }, StringSplitOptions.None).Single(r => r.Contains("\"" + work + "\""));
    }

    static string Records(App app)
    {
        // Returns kim's records as JSON text, where the tests read work_sign.
        return app.Post("/Driver_record.php", "waypoint", "check_driverwork", "user_id", "kim");
    }

    [Fact]
    public void SiteListShowsTheRegionsSitesWithTheirStatus()
    {
        using (var app = DriverLoggedIn())
        {
            // lee is a second driver. The works marked approved and full need 1 car; the past work
            // is moved to region 5-0 and a later date.
            app.Driver("lee");
            foreach (var work in new[] { "fresh", "asked", "approved", "cancelled", "full" }) app.Work(work, App.Day(1), car: work == "approved" || work == "full" ? "1" : "2");
            app.Work("past", App.Day(-1));
            app.Post("/Work_list.php", "waypoint", "work_re_add", "work_id", "past", "work_sec0", "5-0", "work_start", App.Day(2));
            app.Sign("asked", "kim", "1");
            app.Sign("approved", "kim", "2");
            app.Sign("cancelled", "kim", "3");
            app.Sign("full", "lee", "2");
            app.Sign("asked", "lee", "2");
            // This work has no name, count, money or memo.
            app.Post("/Work_list.php", "waypoint", "work_add", "work_id", "bare", "user_id", "boss", "work_addr", "X_Y", "work_start", App.Day(1),
                "work_end", App.Day(1), "work_sec0", "3-1", "carry_time", "9:00", "carry2_time", "18:00", "work_peono", "010-9", "work_car", "2");
            app.Work("last", App.Day(1));
            // The first load fails against the 404 address, and the next press loads the list
            // normally.
            app.DoFailing("press " + Menu + " WorkZonListButtonPlay");
            app.Do("press " + Menu + " WorkZonListButtonPlay");
            var list = app.Show(Sites);
            // Missing money leaves [4] empty, and [5] shows only the contact line without a memo
            // line.
            Assert.Contains("driverViewItemText[4] \"\"\ndriverViewItemText[5] \"\\n\\n연락처  :  010-9\"", Row(list, "bare"));
            Assert.Contains("driverViewItemText[4] \"150,000\"", Row(list, "last"));
            // [2] joins the start and end times with "~", and [5] holds the memo line and the
            // contact line.
            Assert.Contains("driverViewItemText[0] \"" + App.Day(1) + "\"\ndriverViewItemText[1] \"2\"\ndriverViewItemText[2] \"08:30 ~ 17:00\"\ndriverViewItemText[3] \"5\"\ndriverViewItemText[4] \"150,000\"\ndriverViewItemText[5] \"메  모  :  memo fresh\\n\\n연락처  :  042-333\"", Row(list, "fresh"));
            // Rows show a different driverViewItem depending on kim's sign: none gives [1] and
            // [2], code 1 gives [3] with a label, code 2 gives [5] and code 3 gives [4].
            Assert.Contains("driverViewItem[1]\ndriverViewItem[2]\n", Row(list, "fresh"));
            // [7] counts approvals: the asked work has lee's code 2, so it shows "1".
            Assert.Contains("driverViewItemText[7] \"1\"", Row(list, "asked"));
            Assert.Contains("driverViewItem[3]\nText \"요 청 중\"", Row(list, "asked"));
            Assert.Contains("driverViewItem[5]\n", Row(list, "approved"));
            Assert.Contains("driverViewItem[4]\n", Row(list, "cancelled"));
            // The full work's one car is taken by lee, and the past work is now in another region,
            // so neither is listed.
            Assert.DoesNotContain("\"full\"", list);
            Assert.DoesNotContain("\"past\"", list);
        }
    }

    [Fact]
    public void ApplyingAndCancellingReachTheCeo()
    {
        using (var app = DriverLoggedIn())
        {
            app.Work("site", App.Day(0));
            // WorkZonOkPlz on row #0 stores code 1, and the CEO's applicant query then returns
            // kim.
            app.Do("press " + Menu + " WorkZonListButtonPlay", "press " + Sites + "SiteItem(Clone)#0 WorkZonOkPlz");
            Assert.Contains("\"user_id\":\"kim\",\"user_name\":\"Nkim\"", app.Post("/Driver_record.php", "waypoint", "request_driver_work_id", "work_id", "site"));
            Assert.Contains("\"work_sign\":\"1\"", Records(app));
            app.Do("press " + Menu + " WorkZonListButtonPlay");
            Assert.Contains("Text \"요 청 중\"", app.Show(Sites));

            // Cancelling from the list stores code 3.
            app.Do("press " + Sites + "SiteItem(Clone)#0 WorkZonCancle");
            Assert.Contains("\"work_sign\":\"3\"", Records(app));
        }
    }

    [Fact]
    public void WaitingListShowsTheRequestedAndApprovedSites()
    {
        using (var app = DriverLoggedIn())
        {
            foreach (var work in new[] { "asked", "approved", "cancelled", "other" }) app.Work(work, App.Day(1));
            app.Sign("asked", "kim", "1");
            app.Sign("approved", "kim", "2");
            app.Sign("cancelled", "kim", "3");
            // The waiting list holds only works where kim has code 1 or 2, and [8] shows the
            // region.
            app.Do("press " + Menu + " ApproveListButton");
            var list = app.Show(Sites);
            Assert.Contains("\"asked\"", list);
            Assert.Contains("\"approved\"", list);
            Assert.DoesNotContain("\"cancelled\"", list);
            Assert.DoesNotContain("\"other\"", list);
            Assert.Contains("driverViewItemText[7] \"1\"\ndriverViewItemText[8] \"3-1\"", Row(list, "approved"));
            Assert.Contains("driverViewItem[5]\n", Row(list, "approved"));
            Assert.Contains("driverViewItem[3]\nText \"요 청 중\"", Row(list, "asked"));
        }
    }

    [Fact]
    public void HistoryListsApprovedWorksByCompanyAndDates()
    {
        using (var app = DriverLoggedIn())
        {
            // Work c is renamed "A/S_c" and d is only requested, so only a, b and c are in the
            // history.
            app.Work("a", "2025-01-05");
            app.Work("b", "2025-02-10");
            app.Work("c", "2025-03-20");
            app.Post("/Work_list.php", "waypoint", "work_re_add", "work_id", "c", "work_name", "A/S_c");
            app.Work("d", "2025-02-11");
            foreach (var work in new[] { "a", "b", "c" }) app.Sign(work, "kim", "2");
            app.Sign("d", "kim", "1");
            const string history = Menu + "/driverInfoMenu_[3]/driverInfoScrollview_D/Content";
            app.Do("press " + Menu + " SearchButton");
            var list = app.Show(history);
            // Splitting on "HistoryItem" gives one more piece than there are rows, so 4 pieces
            // mean 3 rows.
            Assert.Equal(3, list.Split("HistoryItem").Length - 1);
            Assert.Contains("driverInfoText[1] \"LeeCo\"\ndriverInfoText[2] \"2025-01-05\"\ndriverInfoText[3] \"5\"\ndriverInfoText[4] \"150,000\"", list);

            // The date range is set through slot 2 first and then slot 1; it keeps b and c, shows
            // c's company as "A/S", and drops a.
            app.Do("type " + Filter + "DateSearchGroup/input_F[0] 2025", "type " + Filter + "DateSearchGroup/input_F[1] 3",
                "type " + Filter + "DateSearchGroup/input_F[2] 19", "press " + Menu + " PlayDateButton 3",
                "press " + Menu + " SelectDateInput 2", "press " + Menu + " DateSelectButton",
                "type " + Filter + "DateSearchGroup/input_F[1] 2", "type " + Filter + "DateSearchGroup/input_F[2] 10",
                "press " + Menu + " SelectDateInput 1", "press " + Menu + " DateSelectButton", "press " + Menu + " SearchButton");
            list = app.Show(history);
            Assert.Contains("\"2025-02-10\"", list);
            Assert.Contains("driverInfoText[1] \"A/S\"\ndriverInfoText[2] \"2025-03-20\"", list);
            Assert.DoesNotContain("\"2025-01-05\"", list);

            // AllReset clears the dates, and the name filter matches part of the company: "eeC"
            // finds a and b but not c, whose company is "A/S".
            app.Do("press " + Menu + " AllReset", "type " + Filter + "reminameInputfield eeC", "press " + Menu + " SearchButton");
            Assert.Equal(2, app.Show(history).Split("HistoryItem").Length - 1);
            app.Do("type " + Filter + "reminameInputfield Park", "press " + Menu + " SearchButton");
            Assert.DoesNotContain("HistoryItem", app.Show(history));
        }
    }

    [Fact]
    public void PositionIsReportedOnStart()
    {
        using (var app = DriverLoggedIn())
        {
            // Logging in without a location report keeps the stored "1_2". After a location is
            // reported, start and stop store the latitude and longitude joined by "_".
            Assert.Equal("[{\"user_gps\":\"1_2\"}]", app.Post("/User_info.php", "waypoint", "driver_gps", "user_id", "kim"));
            app.Do("location 37.5 127.25", "press " + Menu + " DriverGPS_Start", "press " + Menu + " DriverGPS_Stop");
            Assert.Equal("[{\"user_gps\":\"37.5_127.25\"}]", app.Post("/User_info.php", "waypoint", "driver_gps", "user_id", "kim"));
        }
    }

    [Fact]
    public void MapPanelShowsThePositionAndMapThenTheCar()
    {
        using (var app = DriverLoggedIn())
        {
            const string panel = Menu + "/driverInfoMenu_[2]";
            // Driver_UI_System 3 opens the map panel; before any location it shows no text and no
            // texture.
            app.Do("press UIManager Driver_UI_System 3", "press " + panel + " StartGPS");
            Assert.Contains("location_text \"\"\nmapImage no texture", app.Show(panel));
            app.Do("location 37.5 127.25");
            Assert.Contains("location_text \"37.5   /     127.25\"\nmapImage texture 600x600", app.Show(panel));
            // The panel follows a new location after one second of waiting.
            app.Do("location 36.25 128.5", "wait 1");
            Assert.Contains("location_text \"36.25   /     128.5\"\nmapImage texture 600x600", app.Show(panel));
            // After StopGps, the map becomes a 64x64 texture.
            app.Do("press " + panel + " StopGps", "wait 1");
            Assert.Contains("mapImage texture 64x64", app.Show(panel));
        }
    }

    [Fact]
    public void DropdownListScrollsTheSelectedItemIntoView()
    {
        using (var app = new App())
        {
            app.SignUpCeo("boss");
            app.LogIn("boss");
            const string list = "Canvas/CeoMenu_/WorkAdd/Content/workDate[0]/List";
            // Years in the CEO date dropdown: Item_2012 scrolls to 1.00, the top in Unity's
            // normalized scroll position, and Item_2060 scrolls to 0.51.
            app.Do("press UIManager CeoMenuSelectButton 1", "select " + list + "/Viewport/Content/Item_2012");
            Assert.Contains("scroll=1.00", app.Show(list));
            app.Do("select " + list + "/Viewport/Content/Item_2060");
            Assert.Contains("scroll=0.51", app.Show(list));
        }
    }

    [Fact]
    public void DriverPagesAndButtonsSwitch()
    {
        using (var app = DriverLoggedIn())
        {
            // Page 2 shows driverInfoMenu_[1] instead of [0], and button color change 1 dims
            // button [0] to alpha 0.2.
            app.Do("press UIManager Driver_UI_System 2", "press " + Menu + " Driver_ButtonColor_Change 1");
            var menu = app.Show(Menu);
            Assert.Contains("driver_UIButton[0] alpha=0.2\ndriver_UIButton[1]\ndriverInfoMenu_[1]", menu);
            Assert.DoesNotContain("driverInfoMenu_[0]", menu);
            // AllReset empties startDate and hides the date group; the search image was already
            // turned off.
            app.Do("type " + Filter + "startDate 2025-1-1", "press " + Menu + " WorkHistorySearchImageOFF", "press " + Menu + " AllReset");
            menu = app.Show(Menu);
            Assert.DoesNotContain("DateSearchGroup", menu);
            Assert.DoesNotContain("workHistorySearchImage", menu);
            Assert.Contains("startDate []", menu);
        }
    }
}
