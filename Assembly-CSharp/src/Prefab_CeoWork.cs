/*
 * Button handlers for one work-list entry in the CEO menu. Each handler reads this entry's Text
 * fields and forwards them to the CEOMenu_WorkAdd component on Canvas/CeoMenu_. That object is
 * found once in Start, so every handler depends on Start having run and on that object existing.
 */
using UnityEngine;
using UnityEngine.UI;

public class Prefab_CeoWork : MonoBehaviour
{

    public Text work_id;
    public Text[] list_item_textS;
    public GameObject[] w_Addlist_Scroll_Item;
    public Text[] w_Addlist_Scroll_Item_s;

    GameObject CEO_Obj; // ceo menu obj

    // Use this for initialization
    void Start()
    {
        CEO_Obj = GameObject.Find("Canvas/CeoMenu_");
    }

    public void Send_CEOMenu_WorkAdd()
    {
        // The end day travels through shared DataClass state rather than as an argument.
        DataClass.WorkEndDay = list_item_textS[2].text;
        CEO_Obj.GetComponent<CEOMenu_WorkAdd>().List_Item_Prefab_SupportButton(work_id.text, list_item_textS[0].text, list_item_textS[1].text);
    }

    public void Request_Work_OK()
    {
        // A request is accepted only while the shared carry count is below the limit parsed from
        // RequestCancleValue_work_carry_cnts. With a limit of "3" and a count of 2, the request is
        // accepted and the count becomes 3; the next call shows the error panel instead.
        if(DataClass.now_work_carry_cnts < System.Convert.ToInt32(DataClass.RequestCancleValue_work_carry_cnts)){
            w_Addlist_Scroll_Item[0].SetActive(true);
            DataClass.now_work_carry_cnts++;
            CEO_Obj.GetComponent<CEOMenu_WorkAdd>().Request_Work_OK(w_Addlist_Scroll_Item_s[4].text, w_Addlist_Scroll_Item_s[5].text, "2");
        }else if (DataClass.now_work_carry_cnts >= System.Convert.ToInt32(DataClass.RequestCancleValue_work_carry_cnts)){
            CEO_Obj.GetComponent<CEOMenu_WorkAdd>().CarOverErrorPanel();
        }
    }

    public void Request_Work_Cancle()
    {
        w_Addlist_Scroll_Item[1].SetActive(true);
        w_Addlist_Scroll_Item[2].SetActive(true);
        w_Addlist_Scroll_Item[3].SetActive(false);
        // Cancelling never drops the shared count below zero. The status sent is "3", where
        // acceptance sends "2".
        if(DataClass.now_work_carry_cnts > 0){
            DataClass.now_work_carry_cnts--;
        }
        CEO_Obj.GetComponent<CEOMenu_WorkAdd>().Request_Work_OK(w_Addlist_Scroll_Item_s[4].text, w_Addlist_Scroll_Item_s[5].text, "3");
    }

    public void WorkInfo_ReAdd()
    {
        CEO_Obj.GetComponent<CEOMenu_WorkAdd>().Re_Add_WorkInfo(work_id.text);
    }

    public void Request_DriverInfo()
    {
        CEO_Obj.GetComponent<CEOMenu_WorkAdd>().RequestedDriverInfo(w_Addlist_Scroll_Item_s[5].text);
    }

    public void GPS_START()
    {
        string user_id, work_id;
        work_id = w_Addlist_Scroll_Item_s[4].text;
        user_id = w_Addlist_Scroll_Item_s[5].text;
        CEO_Obj.GetComponent<CEOMenu_WorkAdd>().GPSGroupON(work_id, user_id);
    }
}
