/*
 * Records a driver accepting or cancelling one work entry. Each button handler takes the user id
 * from DataClass and the work id, count and end value from the info Text fields, updates some Item
 * objects, then starts a coroutine that posts the values to Driver_record.php. The two posts
 * differ in work_sign (1 for accept, 3 for cancel) and in the sign_date time separators. The
 * server response is awaited but never read.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Prefab_DriverWork : MonoBehaviour
{
    public GameObject[] Item;
    public Text[] info;

    int menuState;

    // Use this for initialization
    void Start()
    {
        menuState = DataClass.DriverMenu_Point;
    }

    public void WorkZonOkPlz()
    {
        // DriverMenu_Point is re-read here rather than relying on the value from Start, so Item[2]
        // appears only if the shared menu state is 2 at click time.
        menuState = DataClass.DriverMenu_Point;
        if (menuState == 2)
        {
            Item[2].SetActive(true);
        }
        
        string user_id = null, work_id = null, sign_date = null;
        string cnt = null, end = null;
        user_id = DataClass.user_id;
        work_id = info[5].text;
        sign_date = System.DateTime.Now.ToString("yyyy-MM-dd HH.mm.ss");
        end = info[0].text;
        // An empty count field is sent as "0", so carry_cnt is never blank.
        if (info[3].text != string.Empty)
        {
            cnt = info[3].text;
        }
        else
        {
            cnt = "0";
        }
        StartCoroutine(Send_DriverRecord(user_id, work_id, sign_date, cnt, end));
    }

    private IEnumerator Send_DriverRecord(string u_id, string w_id, string sign_date, string cnt, string end)
    {
        WWWForm surl = new WWWForm();
        surl.AddField("user_id", u_id);
        surl.AddField("work_id", w_id);
        surl.AddField("work_sign", "1");
        surl.AddField("sign_date", sign_date);
        surl.AddField("carry_cnt", cnt);
        surl.AddField("carry_end", end);
        surl.AddField("waypoint", "request_work");
        WWW ww = new WWW(DataClass.address + "/Driver_record.php", surl);
        yield return ww;
    }

    public void WorkZonCancle()
    {
        string user_id = DataClass.user_id, work_id = info[5].text, sign_date;
        sign_date = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        string cnt = info[3].text, end = info[0].text;
        if (info[3].text != string.Empty)
        {
            cnt = info[3].text;
        }
        else
        {
            cnt = "0";
        }

        // Item[3] is shown and Item[4] hidden before the post starts, so the UI changes even if
        // the request fails.
        Item[3].SetActive(true);
        Item[4].SetActive(false);
        StartCoroutine(WorkZonCancleSend(user_id, work_id, sign_date, cnt, end));
    }

    private IEnumerator WorkZonCancleSend(string user_id, string work_id, string sign_date, string cnt, string end)
    {
        WWWForm wf = new WWWForm();
        wf.AddField("user_id", user_id);
        wf.AddField("work_id", work_id);
        wf.AddField("work_sign", "3");
        wf.AddField("sign_date", sign_date);
        wf.AddField("carry_cnt", cnt);
        wf.AddField("carry_end", end);
        wf.AddField("waypoint", "request_work");
        WWW ww = new WWW(DataClass.address + "/Driver_record.php", wf);
        yield return ww;
    }
}
