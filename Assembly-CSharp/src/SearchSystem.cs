/*
 * Drives a date-range picker and a search button for driver records. ReStart fills the three
 * picker fields with today's year, month and day. SelectDateInput chooses whether the start or end
 * field is being edited and dims the other. PlayDateButton steps the picker values, and
 * DateSelectButton writes them as year-month-day into the chosen field and closes the picker.
 * SearchButton swaps panels and asks DriverMenu to query using the user id, the name and both
 * dates.
 */
using UnityEngine;
using UnityEngine.UI;


public class SearchSystem : MonoBehaviour {
    public InputField remiNameText;
    public InputField[] DateInput_F;
    public InputField[] input_F;
    public GameObject[] driverInfoMenu_;
    public GameObject dateSearchGroup_obj;

    int year_i, month_i, day_i;
    string Date_i;
    /// <summary>
    /// Selects which date field DateSelectButton writes: 1 for start, 2 for end. It starts at 0, so
    /// confirming before any SelectDateInput call writes nothing.
    /// </summary>
    int startAndendDate;

    // Use this for initialization
    void Start() {
        ReStart();
    }

    public void ReStart()
    {
        DateInput_F[0].GetComponent<Image>().color = new Color(0.47f, 0.66f, 1f, 1f);
        DateInput_F[1].GetComponent<Image>().color = new Color(0.47f, 0.66f, 1f, 1f);

        Date_i = System.DateTime.Now.ToString("yyyy-MM-dd");

        // Splitting the yyyy-MM-dd text keeps month and day zero-padded, for example "07". The
        // padding lasts until PlayDateButton rewrites a field with ToString, which drops it ("07"
        // + 1 gives "8").
        string[] split = Date_i.Split(new char[] { '-' });
        input_F[0].text = split[0];
        input_F[1].text = split[1];
        input_F[2].text = split[2];

        year_i = System.Convert.ToInt32(split[0]);
        month_i = System.Convert.ToInt32(split[1]);
        day_i = System.Convert.ToInt32(split[2]);
    }

    void Update() {

    }

    /// <summary>
    /// '+1' '-1' 버튼에 해당하는 년 월 일의 숫자를 표시
    /// </summary>
    /// <param name="i"> 각각의 버튼에 해당하는 값</param>
    public void PlayDateButton(int i)
    {
        // Cases 1-3 add one to year, month or day, and cases 4-6 subtract one. Each case re-reads
        // the field text first, so typed edits count. Results are clamped to 1-9999, 1-12 and
        // 1-31, with the day limit the same for every month. Any other i does nothing, and
        // non-numeric text makes Convert.ToInt32 throw.
        switch (i)
        {
            case 1:
                year_i = System.Convert.ToInt32(input_F[0].text);
                year_i += 1;
                if (year_i > 9999) { year_i = 9999; }
                input_F[0].text = year_i.ToString();
                break;
            case 2:
                month_i = System.Convert.ToInt32(input_F[1].text);
                month_i += 1;
                if (month_i > 12) { month_i = 12; }
                input_F[1].text = month_i.ToString();
                break;
            case 3:
                day_i = System.Convert.ToInt32(input_F[2].text);
                day_i += 1;
                if (day_i > 31) { day_i = 31; }
                input_F[2].text = day_i.ToString();
                break;
            case 4:
                year_i = System.Convert.ToInt32(input_F[0].text);
                year_i -= 1;
                if (year_i < 1) { year_i = 1; }
                input_F[0].text = year_i.ToString();
                break;
            case 5:
                month_i = System.Convert.ToInt32(input_F[1].text);
                month_i -= 1;
                if (month_i < 1) { month_i = 1; }
                input_F[1].text = month_i.ToString();
                break;
            case 6:
                day_i = System.Convert.ToInt32(input_F[2].text);
                day_i -= 1;
                if (day_i < 1) { day_i = 1; }
                input_F[2].text = day_i.ToString();
                break;
        }
    }

    /// <summary>
    /// 시작날짜와 마지막 날짜 선택에 따힌 색상 변경
    /// </summary>
    /// <param name="i">시작날짜인지 마지막날짜인지 구분하는 값</param>
    public void SelectDateInput(int i)
    {
        startAndendDate = i;
        if (i == 1)
        {
            DateInput_F[0].GetComponent<Image>().color = new Color(0.47f, 0.66f, 1f, 1f);
            // The unselected field drops to 0.2 alpha; DateSelectButton restores both fields to
            // full alpha.
            DateInput_F[1].GetComponent<Image>().color = new Color(0.47f, 0.66f, 1f, 0.2f);
        }
        else if (i == 2)
        {
            DateInput_F[1].GetComponent<Image>().color = new Color(0.47f, 0.66f, 1f, 1f);
            DateInput_F[0].GetComponent<Image>().color = new Color(0.47f, 0.66f, 1f, 0.2f);
        }
    }

    /// <summary>
    /// 조회 날자 확인 버튼
    /// </summary>
    public void DateSelectButton()
    {
        switch (startAndendDate)
        {
            case 1:
                // The pieces are joined as they stand, so a month stepped to 8 appears as an
                // unpadded "8" in the result.
                DateInput_F[0].text = input_F[0].text + "-" + input_F[1].text + "-" + input_F[2].text;
                break;
            case 2:
                DateInput_F[1].text = input_F[0].text + "-" + input_F[1].text + "-" + input_F[2].text;
                break;
        }
        DateInput_F[1].GetComponent<Image>().color = new Color(0.47f, 0.66f, 1f, 1f);
        DateInput_F[0].GetComponent<Image>().color = new Color(0.47f, 0.66f, 1f, 1f);
        dateSearchGroup_obj.SetActive(false);
    }

    /// <summary>
    /// 조회 버튼
    /// </summary>
    public void SearchButton()
    {
        driverInfoMenu_[0].SetActive(false);
        driverInfoMenu_[1].SetActive(false);
        driverInfoMenu_[2].SetActive(false);
        driverInfoMenu_[3].SetActive(true);
        // DriverMenu is looked up by path on each click, and the query uses the start and end
        // field texts as they currently are.
        GameObject.Find("Canvas/DriverMenu_").GetComponent<DriverMenu>().RequestedDriverInfo(DataClass.user_id, remiNameText.text, DateInput_F[0].text, DateInput_F[1].text);
    }
}
