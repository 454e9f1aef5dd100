/*
 * Values shared by every screen: the server's base address, the logged-in account, and the state
 * that one screen hands to the next.
 */
public static class DataClass
{
    public static string address = "http://127.0.0.1:8080";

    public static string user_id;
    public static string user_name;
    public static string user_phone;
    public static string user_carno;
    public static string user_caryear;
    public static string user_part;
    public static string user_sec0;
    public static string user_sec1;
    public static string user_sec2;
    public static string user_state;
    public static string user_login;
    public static string ceo_addr;
    public static string ceo_peo;
    public static string ceo_peono;

    public static int AddEndButtonType;
    public static int ListSelectNumber;
    public static int WorkPoint;
    public static int DriverMenu_Point;
    public static int now_work_carry_cnts;

    public static string WorkEndDay;
    public static string RequestCancleValue_work_id;
    public static string RequestCancleValue_work_carry_ends;
    public static string RequestCancleValue_work_carry_cnts;
}
