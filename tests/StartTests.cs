// Start, log in, remember login, sign-up, ID check, back and log out, quit, info menu.
using Xunit;

public class StartTests
{
    static string LoginState(App app, string id)
    {
        // The reply's user_login is "1" while the id is logged in and "0" after logout or quit.
        return app.Post("/Login.php", "key", "logincheck", "user_id", id);
    }

    [Fact]
    public void StartShowsTheLoginScreen()
    {
        using (var app = new App())
        {
            var screen = app.Show("Canvas");
            Assert.Contains("Title \"Remi-Call\"", screen);
            Assert.Contains("Login_", screen);
            Assert.DoesNotContain("CeoMenu_", screen);
            Assert.DoesNotContain("DriverMenu_", screen);
        }
    }

    [Fact]
    public void DriverSignUpFollowsRegionAndPasswordAndCreatesTheAccount()
    {
        using (var app = new App())
        {
            // Passwords "a" and "b" differ, so a mismatch message shows and the end button stays
            // hidden. Choices 1 and 2 show the second entries of both region lists.
            app.Do("press UIManager Login_BtnGroup 2", "press UIManager AddSelect_BtnGroup 1",
                "type " + Steps.Driver + "driverText[1] a", "type " + Steps.Driver + "driverText[2] b",
                "choose " + Steps.Driver + "carStanding_1 1", "choose " + Steps.Driver + "carStanding_2 2");
            var page = app.Show(Steps.Driver.TrimEnd('/'));
            Assert.Contains("일치하지 않습니다", page);
            Assert.Contains("carStanding_1 <2.부산,경남>", page);
            Assert.Contains("carStanding_2 <창원권 - 창원, 밀양, 함안, 의령, 창녕>", page);
            Assert.DoesNotContain("driverAdd_EndButton", page);

            app.Do("press UIManager BackButton_System");
            app.SignUpDriver("kim", send: false);
            // A failed send shows an error and keeps the typed id; the real send returns to the
            // login screen and stores region 3-1.
            app.DoFailing("press UIManager AddSelect_InputEndBtn 1");
            Assert.Contains("회원가입에 실패하였습니다", app.Show("Canvas/ErrorIDCheck"));
            Assert.Contains("driverText[0] [kim]", app.Show(Steps.Driver.TrimEnd('/')));
            app.Do("press UIManager AddSelect_InputEndBtn 1");
            Assert.Contains("Login_", app.Show("Canvas"));
            Assert.Contains("\"user_sec\":\"3-1\"", app.Post("/Login.php", "key", "login", "user_id", "kim", "user_pw", "pw"));
        }
    }

    [Fact]
    public void CeoSignUpCreatesTheAccount()
    {
        using (var app = new App())
        {
            app.Do("press UIManager Login_BtnGroup 2", "press UIManager AddSelect_BtnGroup 2",
                "type " + Steps.Ceo + "ceoText[1] a", "type " + Steps.Ceo + "ceoText[2] a");
            // Equal password fields show a match message as soon as they are typed.
            Assert.Contains("비밀번호 와 확인 이 일치함.", app.Show(Steps.Ceo + "ceoAddHelp"));
            app.Do("press UIManager BackButton_System");
            app.SignUpCeo("boss", send: false);
            app.DoFailing("press UIManager AddSelect_InputEndBtn 2");
            Assert.Contains("ceoText[0] [boss]", app.Show(Steps.Ceo.TrimEnd('/')));
            app.Do("press UIManager AddSelect_InputEndBtn 2");
            var login = app.Post("/Login.php", "key", "login", "user_id", "boss", "user_pw", "pw");
            Assert.Contains("\"ceo_addr\":\"Daejeon\"", login);
            Assert.Contains("\"user_sec1\":\"4.대전,세종\"", login);
        }
    }

    [Fact]
    public void IdCheckAnswersExistNoneAndBlank()
    {
        using (var app = new App())
        {
            app.SignUpDriver("kim");
            app.Do("press UIManager Login_BtnGroup 2", "press UIManager AddSelect_BtnGroup 1", "type " + Steps.Driver + "driverText[0] kim", "press UIManager SearchID_Button");
            Assert.Contains("중복된 ID 가 있습니다.", app.Show(Steps.Driver + "DriverIDCheck"));
            // Typing a new id checks it again without pressing the button; an id with a space gets
            // its own message.
            app.Do("type " + Steps.Driver + "driverText[0] lee");
            Assert.Contains("ID를 사용하실수 있습니다.", app.Show(Steps.Driver + "DriverIDCheck"));
            app.Do("type " + Steps.Driver + "driverText[0] l ee");
            Assert.Contains("공백 또는 빈칸이 있습니다.", app.Show(Steps.Driver + "DriverIDCheck"));
        }
    }

    [Fact]
    public void LogInOpensTheMenuOfTheAccount()
    {
        using (var app = new App())
        {
            app.SignUpCeo("boss");
            app.SignUpDriver("kim");
            // A location reported before a driver login is stored as the driver's gps at login.
            app.Do("location 36.35 127.38");
            app.LogIn("kim");
            Assert.Contains("Title \"운송자 메뉴\"", app.Show("Canvas"));
            Assert.Contains("DriverMenu_", app.Show("Canvas"));
            Assert.Equal("[{\"user_gps\":\"36.35_127.38\"}]", app.Post("/User_info.php", "waypoint", "driver_gps", "user_id", "kim"));

            app.Restart();
            app.LogIn("boss");
            Assert.Contains("Title \"사업자 메뉴\"", app.Show("Canvas"));
            Assert.Contains("MenuButtons", app.Show("Canvas/CeoMenu_"));
        }
    }

    [Fact]
    public void WrongPasswordAndLoggedInIdShowTheirErrors()
    {
        using (var app = new App())
        {
            app.SignUpCeo("boss");
            app.LogIn("boss", "bad");
            Assert.Contains("아이디 또는 비밀번호 틀림", app.Show("Canvas/Login_/Message"));
            app.LogIn("nobody");
            Assert.Contains("아이디 또는 비밀번호 틀림", app.Show("Canvas/Login_/Message"));
            // Restarting without logging out leaves user_login at 1, so the next login of that id
            // is refused with the "already connected" message.
            app.LogIn("boss");
            app.Restart();
            app.LogIn("boss");
            Assert.Contains("접속중인 ID 입니다.", app.Show("Canvas/Login_/Message"));
        }
    }

    [Fact]
    public void RememberedLoginIsFilledInOnTheNextStart()
    {
        using (var app = new App())
        {
            app.SignUpCeo("boss");
            // The toggle is turned on and AutonToggleCheck is pressed before login; after logout
            // and restart the ID, password and toggle are filled in. With the toggle off, the next
            // start has an empty ID.
            app.Do("toggle Canvas/Login_/Toggle on", "press UIManager AutonToggleCheck");
            app.LogIn("boss");
            app.Do("press UIManager BackLogin_");
            app.Restart();
            Assert.Contains("ID [boss]\nPW [pw]\nToggle (on)", app.Show("Canvas"));

            app.Do("toggle Canvas/Login_/Toggle off");
            app.LogIn("boss");
            app.Restart();
            Assert.Contains("ID []", app.Show("Canvas"));
        }
    }

    [Fact]
    public void BackButtonAndLogOutReturnToTheLoginScreen()
    {
        using (var app = new App())
        {
            // Back from the driver form returns to the Add_S choice and closes Add_V.
            app.Do("press UIManager Login_BtnGroup 2", "press UIManager AddSelect_BtnGroup 1", "press UIManager BackButton_System");
            Assert.Contains("Add_S", app.Show("Canvas"));
            Assert.DoesNotContain("Add_V", app.Show("Canvas"));

            app.Restart();
            app.SignUpCeo("boss");
            app.LogIn("boss");
            Assert.Equal("[{\"user_login\":\"1\"}]", LoginState(app, "boss"));
            app.Do("press UIManager BackLogin_");
            Assert.Equal("[{\"user_login\":\"0\"}]", LoginState(app, "boss"));
            Assert.Contains("Login_", app.Show("Canvas"));
            Assert.DoesNotContain("CeoMenu_", app.Show("Canvas"));
        }
    }

    [Fact]
    public void QuitPanelAndDoubleEscapeQuit()
    {
        using (var app = new App())
        {
            app.Do("press UIManager Open_HelpQuestionPanel 0");
            Assert.Contains("종료하시겠습니까?", app.Show("Canvas/QuitPanel"));
            // Confirming on the quit panel sets Player.quit.
            app.Do("press UIManager HelpQuestionPanel_Start 1");
            Assert.True(UnityEngine.Player.quit);

            app.Restart();
            // Two escapes a second apart do not quit; two quick escapes in the CEO menu quit and
            // log the id out.
            app.Do("key escape", "wait 1", "key escape");
            Assert.False(UnityEngine.Player.quit);

            app.SignUpCeo("boss");
            app.LogIn("boss");
            app.Do("key escape", "key escape");
            Assert.True(UnityEngine.Player.quit);
            Assert.Equal("[{\"user_login\":\"0\"}]", LoginState(app, "boss"));
        }
    }

    [Fact]
    public void InfoMenuSlidesInAndOut()
    {
        using (var app = new App())
        {
            app.Do("press InfoMenuManager InfoMenu_Start");
            // The panel starts near x −2 to −5, reaches −100 after 3 s, stays at −100 after stop
            // and start again, and is gone 4 s after stop.
            Assert.Matches("Image x=-[2-5]", app.Show("Canvas/InfoMenu"));
            app.Do("wait 3");
            Assert.Contains("Image x=-100", app.Show("Canvas/InfoMenu"));
            app.Do("press InfoMenuManager InfoMenu_Stop", "press InfoMenuManager InfoMenu_Start", "wait 4");
            Assert.Contains("Image x=-100", app.Show("Canvas/InfoMenu"));
            app.Do("press InfoMenuManager InfoMenu_Stop", "wait 4");
            Assert.DoesNotContain("InfoMenu", app.Show("Canvas"));
        }
    }
}
