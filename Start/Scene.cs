/*
 * The scene, built in C# (there are no scene or prefab files): the objects and components that the
 * scripts' fields and Find calls need, wired as one scene would wire them, in the state the scene
 * starts in (login screen shown, menus hidden). Any public field not wired here gets one plain object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    /// Lengths of the arrays that get plain objects: the highest index the code uses, plus one.
    static readonly Dictionary<string, int> Lengths = new Dictionary<string, int>
    {
        { "Prefab_CeoWork.list_item_textS", 3 }, { "Prefab_CeoWork.w_Addlist_Scroll_Item", 4 },
        { "Prefab_CeoWork.w_Addlist_Scroll_Item_s", 6 }, { "Prefab_DriverWork.Item", 5 }, { "Prefab_DriverWork.info", 6 },
    };

    /// <summary>
    /// Objects are made and wired first and Fill runs last, so Fill touches only fields the wiring
    /// left null. Run earlier, it would add plain objects for fields that are then overwritten,
    /// leaving extra children in the scene.
    /// </summary>
    public static void Build()
    {
        Player.Reset();
        var canvas = Obj("Canvas", null);
        // A null parent makes a root object, so UIManager sits beside Canvas, not inside it.
        var ui = Add<UImanager>("UIManager", null);
        var ceo = Add<CEOMenu_WorkAdd>("CeoMenu_", canvas, false);
        var driver = Add<DriverMenu>("DriverMenu_", canvas, false);
        // SearchSystem shares the driver menu's object, so it starts inactive along with it.
        var search = driver.gameObject.AddComponent<SearchSystem>();

        // Login screen, shared buttons and panels
        ui.GreenText = Add<Text>("Title", canvas);
        ui.login = Obj("Login_", canvas);
        ui.loginID = Add<InputField>("ID", ui.login);
        ui.loginPW = Add<InputField>("PW", ui.login);
        Add<Toggle>("Toggle", ui.login);
        // The message starts hidden; the field holds its GameObject, not the Text.
        ui.login_IDorPW = Add<Text>("Message", ui.login, false).gameObject;
        ceo.logoutButton = Obj("Logout_Button", canvas);
        // Chained assignment means both scripts hold the same object, so hiding it through one
        // hides it for the other. The same holds for the waiting panel and every other chain
        // below.
        ui.BackButton = ceo.backmenuButton = Obj("BackButton", canvas);
        ui.menuButton = Obj("MenuButton", canvas, false);
        ui.waitingPanel = ceo.waitingPanel = Obj("Waiting", canvas, false);
        ui.logout = Obj("QuitPanel", canvas);
        Add<Text>("Text", ui.logout);
        ui.errorIDCheckButtonImage = Obj("ErrorIDCheck", canvas, false);
        Add<Text>("Text", ui.errorIDCheckButtonImage);

        // Sign-up pages
        ui.add_s = Obj("Add_S", canvas, false);
        ui.add_v = Obj("Add_V", canvas, false);
        ui.Addview_ViewportContent = Obj("Content", ui.add_v);
        // page is reused: it first holds the driver sign-up page, then the CEO one. Both start
        // hidden inside Add_V's Content.
        var page = ui.driverAddPage = Obj("DriverAddPage", ui.Addview_ViewportContent, false);
        // Many names these driverText[0] to driverText[7]. These are distinct names, so a Find
        // path uses them whole (Canvas/Add_V/Content/DriverAddPage/driverText[3]), not with #3.
        ui.driverText = Many<InputField>("driverText", page, 8);
        ui.carStanding_1 = Add<Dropdown>("carStanding_1", page);
        ui.carStanding_2 = Add<Dropdown>("carStanding_2", page);
        // captionText is the Label child that Add made, so the ui field and the dropdown share one
        // Text.
        ui.add_user_section1 = ui.carStanding_1.captionText;
        ui.add_user_section2 = ui.carStanding_2.captionText;
        ui.DriverIDCheck = Add<Text>("DriverIDCheck", page, false).gameObject;
        ui.driverAddHelp = Add<Text>("driverAddHelp", page).gameObject;
        ui.driverAdd_EndButton = Obj("driverAdd_EndButton", page, false);
        page = ui.ceoAddPage = Obj("CeoAddPage", ui.Addview_ViewportContent, false);
        ui.ceoText = Many<InputField>("ceoText", page, 8);
        ui.ceoWorkzonDropdown = Many<Dropdown>("ceoWorkzonDropdown", page, 2);
        ui.add_ceoWorkzon0Text = ui.ceoWorkzonDropdown[0].captionText;
        ui.add_ceoWorkzon1Text = ui.ceoWorkzonDropdown[1].captionText;
        ui.CeoIDCheck = Add<Text>("CeoIDCheck", page, false).gameObject;
        ui.ceoAddHelp = Add<Text>("ceoAddHelp", page).gameObject;
        ui.ceoAdd_EndButton = Obj("ceoAdd_EndButton", page, false);

        // CEO menu
        ui.ceomenu_ = ceo.gameObject;
        ui.ceomenu_menuBtn = ceo.menuButtons = Obj("MenuButtons", ceo.gameObject);
        ui.w_AddMenu_ = ceo.w_add_menu = Obj("WorkAdd", ceo.gameObject, false);
        ui.select_addmode = ceo.select_Addmode = Obj("SelectAddMode", ceo.w_add_menu);
        var form = ceo.w_Add_Menu_content = Obj("Content", ceo.w_add_menu);
        ceo.workName1 = Add<InputField>("workName1", form);
        ceo.workName2 = Add<InputField>("workName2", form);
        ceo.workAddr1 = Add<InputField>("workAddr1", form);
        ceo.workAddr2 = Add<InputField>("workAddr2", form);
        ceo.workDate = Many<Dropdown>("workDate", form, 6);
        ceo.workZone = Many<Dropdown>("workZone", form, 2);
        ceo.workTime = Many<Dropdown>("workTime", form, 4);
        // Take and Skip split the six date dropdowns three and three: captions of 0 to 2 go to
        // start_yyMMdd, and those of 3 to 5 go to end_yyMMdd.
        ceo.start_yyMMdd = ceo.workDate.Take(3).Select(d => d.captionText).ToArray();
        ceo.end_yyMMdd = ceo.workDate.Skip(3).Select(d => d.captionText).ToArray();
        ceo.time_start_end = ceo.workTime.Select(d => d.captionText).ToArray();
        ceo.mZone1Text = ceo.workZone[0].captionText;
        ceo.mZone2Text = ceo.workZone[1].captionText;
        // The inner assignment stores the InputField in workPeono, and its textComponent (the Text
        // child that Add made) goes to peonoText. The same pattern follows for car, count, money
        // and memo.
        ceo.peonoText = (ceo.workPeono = Add<InputField>("workPeono", form)).textComponent;
        ceo.carText = (ceo.workCar = Add<InputField>("workCar", form)).textComponent;
        ceo.cntHangil = Add<Text>("cntHangil", form);
        ceo.moneyHangul = Add<Text>("moneyHangul", form);
        ceo.moneyholder = Add<Text>("moneyholder", form);
        ceo.cntInputObj = Obj("cntInputObj", form);
        // workCnt lives under cntInputObj rather than the form, so showing or hiding cntInputObj
        // takes the count field with it.
        ceo.cntText = (ceo.workCnt = Add<InputField>("workCnt", ceo.cntInputObj)).textComponent;
        ceo.moneyText = (ceo.workMoney = Add<InputField>("workMoney", form)).textComponent;
        ceo.memoText = (ceo.workMemo = Add<InputField>("workMemo", form)).textComponent;
        // Makes three hidden panels named addErrorPanel[0] to addErrorPanel[2]; only the third
        // gets a Text of its own.
        ceo.addErrorPanel = Enumerable.Range(0, 3).Select(i => Obj("addErrorPanel[" + i + "]", ceo.w_add_menu, false)).ToArray();
        ceo.addErrorPanel[2].AddComponent<Text>();
        // Only the first date dropdown gets a year list.
        YearList(ceo.workDate[0].gameObject);

        ui.w_worklist_menu = ceo.w_WorkList_Menu_ = Obj("WorkList", ceo.gameObject, false);
        ui.worklistScrollView = Obj("ScrollView", ceo.w_WorkList_Menu_);
        ceo.content = (RectTransform)Obj("Content", ui.worklistScrollView).transform;
        ui.callSearchWindow = Obj("CallSearchWindow", ceo.w_WorkList_Menu_, false);
        // History search starts hidden inside WorkList, and its companyMenu_ array holds its own
        // object.
        var history = Add<CompanyHistorySearch>("CompanyHistorySearch", ceo.w_WorkList_Menu_, false);
        ui.companyHistorySearchWindow = history.gameObject;
        history.companyMenu_ = new[] { history.gameObject };
        // The two date fields are shared: ceo.searchStart and ceo.searchEnd are the same
        // InputFields as history.DateInput_F[0] and [1].
        history.DateInput_F = new[] { ceo.searchStart = Add<InputField>("searchStart", history.gameObject), ceo.searchEnd = Add<InputField>("searchEnd", history.gameObject) };
        history.dateSearchGroup_obj = Obj("DateSearchGroup", history.gameObject);
        history.input_F = Many<InputField>("input_F", history.dateSearchGroup_obj, 3);

        ui.w_addlist_menu = ceo.w_AddList_Menu_ = Obj("AddList", ceo.gameObject, false);
        ceo.addContent = (RectTransform)Obj("Content", ceo.w_AddList_Menu_).transform;
        ui.w_addlist_drivers_info = ceo.driverInfoScrollview = Obj("DriverInfo", ceo.gameObject, false);
        ceo.driverInfoContent = (RectTransform)Obj("Content", ceo.driverInfoScrollview).transform;
        ui.GPS_ = ceo.gpsGroup = Obj("GPS", ceo.gameObject, false);
        // gps_RawImage is the object of a Renderer, not a RawImage, so Show prints its texture
        // size or "no texture".
        ceo.gps_RawImage = Add<Renderer>("Map", ceo.gpsGroup).gameObject;
        ceo.driverInfoText = Many<Text>("driverInfoText", ceo.gpsGroup, 3);
        ceo.needCarOverErrorPanel = Obj("CarOver", ceo.gameObject, false);
        Add<Text>("Text", ceo.needCarOverErrorPanel);

        // CEO rows (templates)
        var row = ceo.pre_item = Template("WorkItem", "Ceo_WorkList_Item");
        ceo.viewItemPrefabTextSet = Many<Text>("viewItemPrefabTextSet", row, 10);
        ceo.viewItemPrefabObject = Enumerable.Range(0, 7).Select(i => Obj("viewItemPrefabObject[" + i + "]", row)).ToArray();
        ceo.viewItemPrefabObject[6].AddComponent<Text>();
        // ceoWork first names this row's Prefab_CeoWork. It is reassigned below to the AddItem
        // row's, so the list passed to Fill fetches this one again with GetComponent.
        var ceoWork = row.AddComponent<Prefab_CeoWork>();
        ceoWork.work_id = ceo.viewItemPrefabTextSet[8];
        // Three entries, the first and third being the same Text, so writes through either land on
        // one object.
        ceoWork.list_item_textS = new[] { ceo.viewItemPrefabTextSet[0], ceo.viewItemPrefabTextSet[4], ceo.viewItemPrefabTextSet[0] };
        row = ceo.add_item = Template("AddItem", "Ceo_AddOkList_Item");
        ceo.w_AddList_Scroll_text = Many<Text>("w_AddList_Scroll_text", row, 5);
        ceo.w_AddList_Scroll_Item = Enumerable.Range(0, 11).Select(i => Obj("w_AddList_Scroll_Item[" + i + "]", row)).ToArray();
        ceoWork = row.AddComponent<Prefab_CeoWork>();
        var texts = ceo.w_AddList_Scroll_text;
        // texts[3] appears at indices 3 and 5. The six entries match the Lengths value that Fill
        // uses when it builds this array for the WorkItem row.
        ceoWork.w_Addlist_Scroll_Item_s = new[] { texts[0], texts[1], texts[2], texts[3], texts[4], texts[3] };
        var items = ceo.w_AddList_Scroll_Item;
        // Item objects 9, 6, 7 and 8, in that order.
        ceoWork.w_Addlist_Scroll_Item = new[] { items[9], items[6], items[7], items[8] };
        row = ceo.driverInfoItem = Template("DriverInfoItem", "Driver_Info_Item");
        ceo.d_Info_text = Many<Text>("d_Info_text", row, 5);
        ceo.d_info_obj = Enumerable.Range(0, 2).Select(i => Obj("d_info_obj[" + i + "]", row)).ToArray();

        // Driver menu
        ui.DriverMenu_ = driver.gameObject;
        ui.fistMenyHelpText = Add<Text>("HelpText", driver.gameObject);
        // Two button objects, each with an Image; the same array goes to both ui and driver.
        ui.DriverTopMenuButtons = driver.driver_UIButton = Many<Image>("driver_UIButton", driver.gameObject, 2).Select(i => i.gameObject).ToArray();
        // One array of four hidden panels serves both ui and search. Index 0 holds the work list
        // Content, 1 the search filter, 2 the map script and 3 the history scroll view.
        ui.driverInfoMenu_ = search.driverInfoMenu_ = Enumerable.Range(0, 4).Select(i => Obj("driverInfoMenu_[" + i + "]", driver.gameObject, false)).ToArray();
        driver.driverContent = (RectTransform)Obj("Content", search.driverInfoMenu_[0]).transform;
        var filter = search.driverInfoMenu_[1];
        search.remiNameText = driver.reminameInputfield = Add<InputField>("reminameInputfield", filter);
        search.DateInput_F = new[] { driver.startDate = Add<InputField>("startDate", filter), driver.endDate = Add<InputField>("endDate", filter) };
        search.dateSearchGroup_obj = driver.DateSearchGroup_obj = Obj("DateSearchGroup", filter);
        search.input_F = Many<InputField>("input_F", driver.DateSearchGroup_obj, 3);
        driver.workHistorySearchImage = Obj("workHistorySearchImage", filter);
        // The map script sits on panel 2 itself, so it stays inactive until that panel is shown.
        var map = search.driverInfoMenu_[2].AddComponent<MainGPSsystem>();
        map.location_text = Add<Text>("location_text", map.gameObject);
        map.mapImage = Add<Renderer>("mapImage", map.gameObject).gameObject;
        driver.driverInfoScrollview_D = Obj("driverInfoScrollview_D", search.driverInfoMenu_[3]);
        driver.driverInfoContent_D = (RectTransform)Obj("Content", driver.driverInfoScrollview_D).transform;

        // Driver rows (templates)
        row = driver.d_item = Template("SiteItem", "Driver_WorkList_Item");
        driver.driverViewItemText = Many<Text>("driverViewItemText", row, 10);
        driver.driverViewItem = Enumerable.Range(0, 11).Select(i => Obj("driverViewItem[" + i + "]", row)).ToArray();
        driver.driverViewItem[3].AddComponent<RawImage>();
        Add<Text>("Text", driver.driverViewItem[3]);
        var site = row.AddComponent<Prefab_DriverWork>();
        // Take(6).ToArray makes a copy, so overwriting its last slot leaves driverViewItemText
        // unchanged. info ends up as texts 0, 1, 2, 3, 4 and 6, six entries as Lengths names.
        site.info = driver.driverViewItemText.Take(6).ToArray();
        site.info[5] = driver.driverViewItemText[6];
        // Item takes objects 0, 1, 3, 4 and 2. Item[2] is driverViewItem[3], the one with a
        // RawImage and a Text child.
        site.Item = new[] { driver.driverViewItem[0], driver.driverViewItem[1], driver.driverViewItem[3], driver.driverViewItem[4], driver.driverViewItem[2] };
        row = driver.driverInfoItem_D = Template("HistoryItem", "Driver_Info_Item");
        // This array is separate from ceo.driverInfoText: these five Texts belong to the
        // HistoryItem template.
        driver.driverInfoText = Many<Text>("driverInfoText", row, 5);

        // The other managers
        var info = Add<InfoMenu_UI>("InfoMenuManager", null);
        info.menuPanel = Obj("InfoMenu", canvas);
        info.closeArrow = Obj("CloseArrow", info.menuPanel);
        info.image = Obj("Image", info.menuPanel);
        // The image starts 630 units left of its parent, which Show prints as x=-630.
        info.image.transform.localPosition = new Vector3(-630f, 0f, 0f);
        var screen = Add<Screen_SetResolution>("Main Camera", null);
        screen.driverMenu_ = driver.gameObject;

        // ceoWork is the AddItem row's Prefab_CeoWork, and the last entry is the WorkItem row's.
        // Each therefore gets plain arrays for the fields the other was wired with, at the Lengths
        // sizes 3, 4 and 6.
        foreach (var script in new MonoBehaviour[] { ui, ceo, driver, search, history, map, info, screen, ceoWork, site,
                     ceo.pre_item.GetComponent<Prefab_CeoWork>() })
            Fill(script);
    }

    /// The scrolling list of the work-date year dropdown: one item per year option.
    static void YearList(GameObject dropdown)
    {
        // A ScrollRect child named List, which Show prints under the dropdown but does not walk
        // into; AutoScrollDropdown sits on the same object.
        var list = Add<ScrollRect>("List", dropdown);
        list.gameObject.AddComponent<AutoScrollDropdown>();
        list.viewport = (RectTransform)Obj("Viewport", list.gameObject).transform;
        // A viewport 200 tall over items 40 tall shows five years at a time, over content of 100
        // items totalling 4000.
        list.viewport.sizeDelta = new Vector2(300, 200);
        list.content = (RectTransform)Obj("Content", list.viewport.gameObject).transform;
        list.content.sizeDelta = new Vector2(300, 100 * 40);
        for (int i = 0; i < 100; i++)
        {
            // Items are named Item_2010 to Item_2109, and item i is centred in its own slot at y =
            // -20 - 40i. So Item_2010 sits at -20 and Item_2109 at -3980.
            var item = (RectTransform)Obj("Item_" + (2010 + i), list.content.gameObject).transform;
            item.sizeDelta = new Vector2(300, 40);
            item.localPosition = new Vector3(0, -20 - 40 * i, 0);
        }
    }

    /// One plain object for each public field that is still empty.
    static void Fill(Component component)
    {
        var type = component.GetType();
        // With DeclaredOnly, fields declared on a base class are not filled. Only public instance
        // fields that are still null are touched.
        foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
        {
            if (field.GetValue(component) != null) continue;
            // Array fields get elements of their element type. Single fields are filled only when
            // they are a GameObject or a Component, so strings, numbers and other types stay as
            // they are.
            if (field.FieldType.IsArray)
            {
                // The key is type and field, so Prefab_DriverWork.info gives 6. A missing key
                // leaves length 0, which gives an empty array, not null.
                Lengths.TryGetValue(type.Name + "." + field.Name, out var length);
                var array = Array.CreateInstance(field.FieldType.GetElementType(), length);
                // Elements are named after the field, such as info[2], and made children of the
                // component's object.
                for (int i = 0; i < length; i++) array.SetValue(Plain(field.FieldType.GetElementType(), field.Name + "[" + i + "]", component.gameObject), i);
                field.SetValue(component, array);
            }
            else if (field.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(field.FieldType))
                field.SetValue(component, Plain(field.FieldType, field.Name, component.gameObject));
        }
    }

    static object Plain(Type type, string name, GameObject parent)
    {
        if (type == typeof(GameObject)) return Obj(name, parent);
        // Add is generic, so it is closed over the field's type by reflection. That type must meet
        // Add's constraints (a Component with a public parameterless constructor), or
        // MakeGenericMethod throws. Plain objects are always active.
        var add = typeof(Scene).GetMethod(nameof(Add), BindingFlags.Static | BindingFlags.NonPublic).MakeGenericMethod(type);
        return add.Invoke(null, new object[] { name, parent, true });
    }

    static GameObject Obj(string name, GameObject parent, bool active = true)
    {
        var go = new GameObject(name);
        // worldPositionStays set to false keeps the new object's local position at zero under its
        // parent.
        if (parent != null) go.transform.SetParent(parent.transform, false);
        // The flag set here is the object's own. An object made active inside a hidden panel shows
        // once the panel does.
        go.SetActive(active);
        return go;
    }

    static GameObject Template(string name, string tag)
    {
        // Player.Template is called before the tag is set, and only the object it returns is
        // tagged and handed back.
        var go = Player.Template(Obj(name, null));
        go.tag = tag;
        return go;
    }

    static T Add<T>(string name, GameObject parent, bool active = true) where T : Component, new()
    {
        var component = Obj(name, parent, active).AddComponent<T>();
        // An InputField gets an Image and a child Text named Text as its textComponent, and a
        // Dropdown gets a child Text named Label as its captionText. These children are active
        // even when their parent is not.
        if (component is InputField field)
        {
            field.gameObject.AddComponent<Image>();
            field.textComponent = Add<Text>("Text", field.gameObject);
        }
        if (component is Dropdown dropdown) dropdown.captionText = Add<Text>("Label", dropdown.gameObject);
        return component;
    }

    static T[] Many<T>(string name, GameObject parent, int count) where T : Component, new()
    {
        // Each element is active and named NAME[i], counting from 0.
        return Enumerable.Range(0, count).Select(i => Add<T>(name + "[" + i + "]", parent)).ToArray();
    }
}
