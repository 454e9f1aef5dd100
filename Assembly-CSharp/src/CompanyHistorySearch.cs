/*
 * Runs a date-range search panel. ReStart puts today's year, month and day into three fields and
 * clears the two range fields. The step buttons move each part within fixed bounds.
 * DateSelectButton joins the three parts and writes them into the range field chosen last by
 * SelectDateInput. SearchButton hides the first company menu and asks the CEO menu to show list
 * view 4.
 */
using UnityEngine;
using UnityEngine.UI;

public class CompanyHistorySearch : MonoBehaviour {
    public InputField remiNameInputfield;
    public InputField[] DateInput_F;
    public InputField[] input_F;
    public GameObject[] companyMenu_;
    public GameObject dateSearchGroup_obj;
    int year_i;
    int month_i;
    int day_i;
    string Date_i;
    int startAndendDate;

    void Start () {
        ReStart();
    }

    public void ReStart () {
        // Formatting as yyyy-MM-dd and splitting on '-' gives zero-padded parts. For example,
        // month text "03" parses to 3, but the field keeps "03" until a step button rewrites it.
        Date_i = System.DateTime.Now.ToString("yyyy-MM-dd");
        string[] S = Date_i.Split('-');

        input_F[0].text = S[0];
        input_F[1].text = S[1];
        input_F[2].text = S[2];

        year_i = System.Convert.ToInt32(S[0]);
        month_i = System.Convert.ToInt32(S[1]);
        day_i = System.Convert.ToInt32(S[2]);

        DateInput_F[0].text = string.Empty;
        DateInput_F[1].text = string.Empty;
    }

	/// <summary>
	/// Cases 1-3 increment and 4-6 decrement the year, month and day. Each case reparses the field
	/// text first, so typed edits count. Values are clamped to 1..9999, 1..12 and 1..31, whatever
	/// the month's length. Other values of i do nothing. Non-numeric text makes Convert.ToInt32
	/// throw.
	/// </summary>
	public void PlayDateButton (int i) {
        switch (i) {
            case 1:
                year_i = System.Convert.ToInt32(input_F[0].text);
                year_i++;
                if(year_i > 9999) { year_i = 9999; }
                input_F[0].text = year_i.ToString();
                break;
            case 2:
                month_i = System.Convert.ToInt32(input_F[1].text);
                month_i++;
                if(month_i > 12) { month_i = 12; }
                input_F[1].text = month_i.ToString();
                break;
            case 3:
                day_i = System.Convert.ToInt32(input_F[2].text);
                day_i++;
                if(day_i > 31) { day_i = 31; }
                input_F[2].text = day_i.ToString();
                break;
            case 4:
                year_i = System.Convert.ToInt32(input_F[0].text);
                year_i--;
                if(year_i < 1) { year_i = 1; }
                input_F[0].text = year_i.ToString();
                break;
            case 5:
                month_i = System.Convert.ToInt32(input_F[1].text);
                month_i--;
                if(month_i < 1) { month_i = 1; }
                input_F[1].text = month_i.ToString();
                break;
            case 6:
                day_i = System.Convert.ToInt32(input_F[2].text);
                day_i--;
                if(day_i < 1) { day_i = 1; }
                input_F[2].text = day_i.ToString();
                break;
        }
	}

    public void SelectDateInput (int i) { startAndendDate = i; }

    /// <summary>
    /// 1 fills the first range field and 2 the second. Any other value skips the copy but still
    /// closes the picker. Stepped parts are unpadded, so month 3 gives "-3-".
    /// </summary>
    public void DateSelectButton () {
        switch (startAndendDate) {
            case 1:
                DateInput_F[0].text = input_F[0].text + "-" + input_F[1].text + "-" + input_F[2].text;
                break;
            case 2:
                DateInput_F[1].text = input_F[0].text + "-" + input_F[1].text + "-" + input_F[2].text;
                break;
        }
        dateSearchGroup_obj.SetActive(false);
    }

    public void SearchButton () {
        companyMenu_[0].SetActive(false);
        // Find runs on every click. If that path is absent it returns null and this line throws
        // before ListSelectNumber is set.
        GameObject.Find("Canvas/CeoMenu_").GetComponent<CEOMenu_WorkAdd>().WorkListView(4);
        DataClass.ListSelectNumber = 3;
    }
}
