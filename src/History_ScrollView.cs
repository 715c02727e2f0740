/*
 * Shows the player's match history as a paged, scrolling NGUI grid. Enabling the object resets
 * paging and layout and asks SmartFox for page 0. Update then checks three things each frame: a
 * pending clear destroys the old rows, a raised gamePlayModel.historyInfoBool turns the records in
 * the shared historyList into row prefabs, and scrolling past a threshold requests the next page.
 * Rows are tracked in the shared historyObjList so they can be destroyed later, and pageNow,
 * high_y and constraint carry paging and layout state between frames.
 */
using System.Globalization;
using UnityEngine;

public class History_ScrollView : MonoBehaviour
{
    /// <summary>
    /// Number of pages built since the last enable. It is sent as the page index of each request,
    /// so once page 0 has arrived the next request asks for page 1.
    /// </summary>
    private int pageNow = 0;
    /// <summary>
    /// Number of records asked for in each request.
    /// </summary>
    private int pageSize = 10;
    /// <summary>
    /// Running sum of the panel's constrain offsets, added after each page is built. Its y plus
    /// scrollInitY plus 50 is the scroll height that triggers the next request.
    /// </summary>
    private Vector3 constraint = Vector3.zero;
    private int scrollInitY = -26;
    /// <summary>
    /// Vertical step between rows. With high_y starting at 0, rows land at 0, -140 and -280, and
    /// ten rows put the next page's first row at -1400.
    /// </summary>
    private int high_interval = -140;           //布局参数
    /// <summary>
    /// Local y for the next row. It is reset to 0 on enable so a fresh list starts at the top.
    /// </summary>
    private int high_y = 0;

    /// <summary>
    /// Set on enable. The next Update destroys the existing rows once and clears this flag.
    /// </summary>
    private bool removedata;
    /// <summary>
    /// True while a next-page request is pending, so the scroll check in Update asks only once
    /// until a page is built and this is set back to false.
    /// </summary>
    private bool updateHistory_bool;            //外显刷新

    public UIScrollView history_view;

    /// <summary>
    /// Needs both a network connection and a network login. Otherwise only the cannot-connect
    /// notice is shown, and the existing rows and paging state are left as they were.
    /// </summary>
    void OnEnable()
    {
        if (GameStatus.NetWorkStatus() && GameFactory.GetInstance().gamePlayModel.loginNetWork)
        {
            // Paging and layout restart from the top, and removedata makes the next Update clear
            // the rows left from the previous visit.
            pageNow = 0;
            high_y = 0;
            removedata = true;
            updateHistory_bool = false;
            constraint = Vector3.zero;
            // The wait indicator is shown before the page-0 request is sent.
            GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showWaitSmartCallBack();
            SmartFox.smartListInfo("user_history_record", GameFactory.GetInstance().playerModelInfo.userCode, pageSize, pageNow);
        }
        else
        {
            GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().cannotConnect();
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // This runs once per enable. Because the build block below also checks removedata, the
        // clear always happens before any page is built in the same frame.
        if (removedata)
        {
            removedata = false;
            if (GameFactory.GetInstance().historyObjList.Count > 0)
            {
                for (int i = 0; i < GameFactory.GetInstance().historyObjList.Count; i++)
                {
                    // Destroy takes effect at the end of the frame. The list is cleared right away
                    // so no later code reaches these rows through it.
                    Destroy(GameFactory.GetInstance().historyObjList[i]);
                }
                GameFactory.GetInstance().historyObjList.Clear();
            }
            // keepWithinPanel is switched off while the grid repositions and the History scroll
            // view resets to its start, then switched back on.
            gameObject.GetComponent<UIGrid>().keepWithinPanel = false;
            gameObject.GetComponent<UIGrid>().repositionNow = true;
            GameFactory.GetInstance().scrollView.transform.Find("History").GetComponent<UIScrollView>().ResetPosition();
            gameObject.GetComponent<UIGrid>().keepWithinPanel = true;
        }

        //创建数据表
        if (GameFactory.GetInstance().gamePlayModel.historyInfoBool && !removedata)
        {
            // The flag is consumed at once, so one server reply builds one page of rows.
            GameFactory.GetInstance().gamePlayModel.historyInfoBool = false;

            // Counted before the rows are built, so the next request asks for the following page
            // even if this reply held no records.
            pageNow++;

            for (int i = 0; i < GameFactory.GetInstance().historyList.Count; i++)
            {
                // Each record gets a fresh History_List prefab instance.
                GameObject item = Instantiate(Resources.Load("Prefabs/UI/History_List")) as GameObject;
                // A record counts as a win when the player's userCode equals winner_ucode. A win
                // shows the loser's head, name and avatar, and a loss shows the winner's, so the
                // row always names the opponent.
                if (GameFactory.GetInstance().playerModelInfo.userCode.Equals(GameFactory.GetInstance().historyList[i].winner_ucode))
                {
                    item.transform.Find("Result_Sprite").GetComponent<UISprite>().spriteName = "win_label";

                    // type picks the result display. Types 1, 2 and 3 show a text label, type 4
                    // shows only the PK sprite, and any other type leaves the prefab's defaults.
                    if (GameFactory.GetInstance().historyList[i].type == 1)
                    {
                        item.transform.Find("Result_Data").Find("Result_Label").gameObject.SetActive(true);
                        item.transform.Find("Result_Data").Find("Result_HB").gameObject.SetActive(false);
                        item.transform.Find("Result_Data").Find("Result_PK").gameObject.SetActive(false);
                        // The empty check comes first so float.Parse never sees an empty string,
                        // and invariant culture makes '.' the decimal mark. A value of "12.7"
                        // shows as gold +12 because the cast truncates. A value of 0 or below
                        // leaves the label's prefab text.
                        if ((!GameFactory.GetInstance().historyList[i].winner_award_value.Equals(string.Empty))
                            && (float.Parse(GameFactory.GetInstance().historyList[i].winner_award_value, CultureInfo.InvariantCulture) > 0f))
                        {
                            item.transform.Find("Result_Data").Find("Result_Label").GetComponent<UILabel>().text = StringConfig.gold
                            + "+" + (int)float.Parse(GameFactory.GetInstance().historyList[i].winner_award_value, CultureInfo.InvariantCulture);
                        }
                        item.transform.Find("Match_Type").GetComponent<UILabel>().text = StringConfig.free_room;
                    }
                    else if (GameFactory.GetInstance().historyList[i].type == 2)
                    {
                        item.transform.Find("Result_Data").Find("Result_Label").gameObject.SetActive(true);
                        item.transform.Find("Result_Data").Find("Result_HB").gameObject.SetActive(false);
                        item.transform.Find("Result_Data").Find("Result_PK").gameObject.SetActive(false);
                        // For type 2 the amounts come from the game type stored under key "1" in
                        // gameTypeModelDic, not from the record, and the two amounts are shown on
                        // separate lines.
                        item.transform.Find("Result_Data").Find("Result_Label").GetComponent<UILabel>().text = StringConfig.gold
                            + "+" + GameFactory.GetInstance().gameTypeModelDic["1"].tournament_gold_integral_award_gold_value
                               + "\n" + StringConfig.integral + "+" + GameFactory.GetInstance().gameTypeModelDic["1"].competition_integral_award_gold;
                        item.transform.Find("Match_Type").GetComponent<UILabel>().text = StringConfig.gold_room;
                    }
                    else if (GameFactory.GetInstance().historyList[i].type == 3)
                    {
                        item.transform.Find("Result_Data").Find("Result_Label").gameObject.SetActive(true);
                        item.transform.Find("Result_Data").Find("Result_HB").gameObject.SetActive(false);
                        item.transform.Find("Result_Data").Find("Result_PK").gameObject.SetActive(false);
                        // For type 3 the award string is shown exactly as received, without
                        // parsing.
                        item.transform.Find("Result_Data").Find("Result_Label").GetComponent<UILabel>().text = StringConfig.HongBao
                            + "+" + GameFactory.GetInstance().historyList[i].winner_award_value;
                        item.transform.Find("Match_Type").GetComponent<UILabel>().text = StringConfig.HB_room;
                    }
                    else if (GameFactory.GetInstance().historyList[i].type == 4)
                    {
                        item.transform.Find("Result_Data").Find("Result_Label").gameObject.SetActive(false);
                        item.transform.Find("Result_Data").Find("Result_HB").gameObject.SetActive(false);
                        item.transform.Find("Result_Data").Find("Result_PK").gameObject.SetActive(true);
                        item.transform.Find("Result_Data").Find("Result_PK").GetComponent<UISprite>().spriteName
                            = "history_success_PK";
                        item.transform.Find("Match_Type").GetComponent<UILabel>().text = StringConfig.PK_room;
                    }

                    // A sex of 0 or 1 picks a local placeholder head, and any other value keeps
                    // the prefab's texture. The async call below then sets the texture from the
                    // icon URL.
                    if (GameFactory.GetInstance().historyList[i].loser_sex == 0)
                    {
                        item.transform.Find("Player_Head").GetComponent<UITexture>().mainTexture
                            = Resources.Load<Texture>("Textures/woman");
                    }
                    else if (GameFactory.GetInstance().historyList[i].loser_sex == 1)
                    {
                        item.transform.Find("Player_Head").GetComponent<UITexture>().mainTexture
                            = Resources.Load<Texture>("Textures/man");
                    }

                    AsyncImageDownload.Instance.SetAsyncImage(GameFactory.GetInstance().historyList[i].loser_icon_url, item.transform.Find("Player_Head").GetComponent<UITexture>());

                    item.transform.Find("Player_Name").GetComponent<UILabel>().text
                        = GameFactory.GetInstance().historyList[i].loser_uname;
                }
                else
                {
                    // On a loss, type 1 sets no amount text. Types 2 and 3 show loser_expend_value
                    // with a minus sign, under the gold and integral labels respectively.
                    item.transform.Find("Result_Sprite").GetComponent<UISprite>().spriteName = "lose_label";

                    if (GameFactory.GetInstance().historyList[i].type == 1)
                    {
                        item.transform.Find("Result_Data").Find("Result_Label").gameObject.SetActive(true);
                        item.transform.Find("Result_Data").Find("Result_HB").gameObject.SetActive(false);
                        item.transform.Find("Result_Data").Find("Result_PK").gameObject.SetActive(false);
                        item.transform.Find("Match_Type").GetComponent<UILabel>().text = StringConfig.free_room;
                    }
                    else if (GameFactory.GetInstance().historyList[i].type == 2)
                    {
                        item.transform.Find("Result_Data").Find("Result_Label").gameObject.SetActive(true);
                        item.transform.Find("Result_Data").Find("Result_HB").gameObject.SetActive(false);
                        item.transform.Find("Result_Data").Find("Result_PK").gameObject.SetActive(false);
                        item.transform.Find("Result_Data").Find("Result_Label").GetComponent<UILabel>().text = StringConfig.gold
                            + "-" + GameFactory.GetInstance().historyList[i].loser_expend_value;
                        item.transform.Find("Match_Type").GetComponent<UILabel>().text = StringConfig.gold_room;
                    }
                    else if (GameFactory.GetInstance().historyList[i].type == 3)
                    {
                        item.transform.Find("Result_Data").Find("Result_Label").gameObject.SetActive(true);
                        item.transform.Find("Result_Data").Find("Result_HB").gameObject.SetActive(false);
                        item.transform.Find("Result_Data").Find("Result_PK").gameObject.SetActive(false);
                        item.transform.Find("Result_Data").Find("Result_Label").GetComponent<UILabel>().text = StringConfig.integral
                            + "-" + GameFactory.GetInstance().historyList[i].loser_expend_value;
                        item.transform.Find("Match_Type").GetComponent<UILabel>().text = StringConfig.HB_room;
                    }
                    else if (GameFactory.GetInstance().historyList[i].type == 4)
                    {
                        item.transform.Find("Result_Data").Find("Result_Label").gameObject.SetActive(false);
                        item.transform.Find("Result_Data").Find("Result_HB").gameObject.SetActive(false);
                        item.transform.Find("Result_Data").Find("Result_PK").gameObject.SetActive(true);
                        item.transform.Find("Result_Data").Find("Result_PK").GetComponent<UISprite>().spriteName
                            = "history_fail_PK";
                        item.transform.Find("Match_Type").GetComponent<UILabel>().text = StringConfig.PK_room;
                    }

                    if (GameFactory.GetInstance().historyList[i].winner_sex == 0)
                    {
                        item.transform.Find("Player_Head").GetComponent<UITexture>().mainTexture
                            = Resources.Load<Texture>("Textures/woman");
                    }
                    else if (GameFactory.GetInstance().historyList[i].winner_sex == 1)
                    {
                        item.transform.Find("Player_Head").GetComponent<UITexture>().mainTexture
                            = Resources.Load<Texture>("Textures/man");
                    }

                    AsyncImageDownload.Instance.SetAsyncImage(GameFactory.GetInstance().historyList[i].winner_icon_url, item.transform.Find("Player_Head").GetComponent<UITexture>());

                    item.transform.Find("Player_Name").GetComponent<UILabel>().text
                        = GameFactory.GetInstance().historyList[i].winner_uname;
                }

                // createDate is shown as received, without formatting.
                item.transform.Find("Result_Time").GetComponent<UILabel>().text = GameFactory.GetInstance().historyList[i].createDate;

                // Types 1 and 2 choose the MateType_Bg sprite by mateType: 1 gives history_8, 2
                // gives history_23, and other values keep the prefab sprite. Types 3 and 4 always
                // use history_8.
                if (GameFactory.GetInstance().historyList[i].type == 1)
                {
                    if (GameFactory.GetInstance().historyList[i].mateType == 1)
                    {
                        item.transform.Find("MateType_Bg").GetComponent<UISprite>().spriteName = "history_8";
                    }
                    else if (GameFactory.GetInstance().historyList[i].mateType == 2)
                    {
                        item.transform.Find("MateType_Bg").GetComponent<UISprite>().spriteName = "history_23";
                    }
                }
                else if (GameFactory.GetInstance().historyList[i].type == 2)
                {
                    if (GameFactory.GetInstance().historyList[i].mateType == 1)
                    {
                        item.transform.Find("MateType_Bg").GetComponent<UISprite>().spriteName = "history_8";
                    }
                    else if (GameFactory.GetInstance().historyList[i].mateType == 2)
                    {
                        item.transform.Find("MateType_Bg").GetComponent<UISprite>().spriteName = "history_23";
                    }
                }
                else if (GameFactory.GetInstance().historyList[i].type == 3
                    || GameFactory.GetInstance().historyList[i].type == 4)
                {
                    item.transform.Find("MateType_Bg").GetComponent<UISprite>().spriteName = "history_8";
                }

                // The row is tracked in the shared list so the next clear can destroy it.
                GameFactory.GetInstance().historyObjList.Add(item);

                // Setting transform.parent keeps the world transform, so scale and position are
                // then set again in grid-local space.
                item.transform.parent = GameFactory.GetInstance().scrollView.transform.Find("History").Find("Grid");
                item.transform.localScale = new Vector3(1f, 1f, 1f);
                item.transform.localPosition = new Vector3(0f, high_y, 0f);
                // high_y is not reset between pages, so each later page continues below the
                // earlier ones.
                high_y += high_interval;
            }
            // Re-arms the scroll check after every built page, including an empty one.
            updateHistory_bool = false;
            // Adds the offset the panel computes for the content's lower bound, which moves the
            // next-page threshold as the list grows.
            constraint += history_view.panel.CalculateConstrainOffset(history_view.bounds.min, history_view.bounds.min);
        }

        //更新列表
        if (((constraint.y + scrollInitY + 50) < history_view.transform.localPosition.y) && !updateHistory_bool)
        {
            // Fires once the view's local y rises past constraint.y + scrollInitY + 50, which is
            // 24 when constraint is zero. One request for page pageNow is sent, and the flag
            // blocks repeats until that page is built.
            updateHistory_bool = true;
            SmartFox.smartListInfo("user_history_record", GameFactory.GetInstance().playerModelInfo.userCode, pageSize, pageNow);
        }
    }
}
