/*
 * Shows the leaderboard as a paged, scrolling NGUI grid, plus a fixed My_Rank panel for the
 * player. Enabling the object resets paging and, when online, sends the page-0 request through the
 * Android activity. Update clears old rows, builds a page whenever gamePlayModel.rankBool is
 * raised, and asks for the next page once the view is scrolled past a threshold. On page 0 the
 * first entry of the shared rankingList fills My_Rank and the rest become rows tracked in
 * rankingObjList. UIActive handles the exit and rule-panel buttons.
 */
using System.Text;
using LitJson;
using UnityEngine;

public class Ranking_ScrollView : MonoBehaviour
{
    /// <summary>
    /// Pages built since the last enable. sendRank writes this value as pageNow, so the request
    /// made on enable asks for page 0.
    /// </summary>
    private int pageNow = 0;
    private int pageSize = 10;
    /// <summary>
    /// Accumulated panel constrain offsets. While it is zero, the next-page threshold is
    /// scrollInitY + 30, which is 50.
    /// </summary>
    private Vector3 constraint = Vector3.zero;
    private int scrollInitY = 20;
    /// <summary>
    /// Rows land at 0, -160, -320 and so on, and high_y is not reset between pages.
    /// </summary>
    private int high_interval = -160;           //布局参数
    private int high_y = 0 ;

    /// <summary>
    /// Starts true so the first Update clears any leftover rows. OnEnable also sets it.
    /// </summary>
    private bool removedata = true;
    /// <summary>
    /// Blocks further next-page requests. It is set while a request is pending and stays true after
    /// an empty page, so the list stops growing.
    /// </summary>
    private bool updateRanking_bool;            //外显更新

    public UIScrollView ranking_view;
    /// <summary>
    /// Rule panel. While it is active, the exit button does nothing.
    /// </summary>
    public GameObject rankRule;

    void OnEnable()
    {
        // Only the network connection is checked here, not the login. When offline, My_Rank is
        // hidden along with showing the notice.
        if (GameStatus.NetWorkStatus())
        {
            pageNow = 0;
            high_y = 0;
            removedata = true;
            updateRanking_bool = false;
            constraint = Vector3.zero;

            // The request goes out with pageNow already at 0, and the reply is built in a later
            // Update.
            sendRank();
            GameFactory.GetInstance().otherUI.transform.Find("Ranking")
                        .Find("My_Rank").gameObject.SetActive(true);
        }
        else
        {
            GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().cannotConnect();
            GameFactory.GetInstance().otherUI.transform.Find("Ranking")
                        .Find("My_Rank").gameObject.SetActive(false);
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (removedata)
        {
            removedata = false;
            if (GameFactory.GetInstance().rankingObjList.Count > 0)
            {
                for (int i = 0; i < GameFactory.GetInstance().rankingObjList.Count; i++)
                {
                    Destroy(GameFactory.GetInstance().rankingObjList[i]);
                }
                GameFactory.GetInstance().rankingObjList.Clear();
            }
            // The scroll view resets to its start first, then the grid repositions with
            // keepWithinPanel briefly switched off.
            GameFactory.GetInstance().scrollView.transform.Find("Ranking").GetComponent<UIScrollView>().ResetPosition();
            gameObject.GetComponent<UIGrid>().keepWithinPanel = false;
            gameObject.GetComponent<UIGrid>().repositionNow = true;
            gameObject.GetComponent<UIGrid>().keepWithinPanel = true;
        }
        //创建数据表
        if (GameFactory.GetInstance().gamePlayModel.rankBool)
        {
            // The flag is consumed at once, so each reply builds one page. This block does not
            // wait on removedata.
            GameFactory.GetInstance().gamePlayModel.rankBool = false;
            // On page 0, rankingList[0] is taken as the player's own entry and removed, so it does
            // not also appear as a grid row.
            if (pageNow.Equals(0) && GameFactory.GetInstance().rankingList.Count > 0)
            {
                RankModel rank = GameFactory.GetInstance().rankingList[0];
                Transform myRank = GameFactory.GetInstance().otherUI.transform.Find("Ranking").Find("My_Rank");
                // Ranks 1 to 3 show a medal sprite and hide the number label. Any other rank hides
                // the sprite and prints the number, so rank 7 shows "7".
                if (rank.rank.Equals(1))
                {
                    myRank.Find("Rank_Num").gameObject.SetActive(true);
                    myRank.Find("Rank_Num").GetComponent<UISprite>().spriteName = "rank_1_bg";
                    myRank.Find("Label").gameObject.SetActive(false);
                }
                else if (rank.rank.Equals(2))
                {
                    myRank.Find("Rank_Num").gameObject.SetActive(true);
                    myRank.Find("Rank_Num").GetComponent<UISprite>().spriteName = "rank_2_bg";
                    myRank.Find("Label").gameObject.SetActive(false);
                }
                else if (rank.rank.Equals(3))
                {
                    myRank.Find("Rank_Num").gameObject.SetActive(true);
                    myRank.Find("Rank_Num").GetComponent<UISprite>().spriteName = "rank_3_bg";
                    myRank.Find("Label").gameObject.SetActive(false);
                }
                else
                {
                    myRank.Find("Rank_Num").gameObject.SetActive(false);
                    myRank.Find("Label").gameObject.SetActive(true);
                    myRank.Find("Label").GetComponent<UILabel>().text = rank.rank + "";
                }

                // sex is a string here. "0" and "1" pick a placeholder head, and other values keep
                // the prefab texture until the async call below replaces it.
                if (rank.sex.Equals("0"))
                {
                    myRank.Find("Head").GetComponent<UITexture>().mainTexture
                        = Resources.Load<Texture>("Textures/woman");
                }
                else if (rank.sex.Equals("1"))
                {
                    myRank.Find("Head").GetComponent<UITexture>().mainTexture
                        = Resources.Load<Texture>("Textures/man");
                }

                AsyncImageDownload.Instance.SetAsyncImage(rank.icon, myRank.Find("Head").GetComponent<UITexture>());
                myRank.Find("Player_Name").GetComponent<UILabel>().text = rank.uname;
                myRank.Find("Player_Name").GetComponent<UILabel>().keepCrispWhenShrunk = UILabel.Crispness.OnDesktop;
                // The sex flag sits 30 units to the right of the name label's width and 2 units
                // up, so a 120-wide name puts it at x = 150.
                myRank.Find("Player_Name").Find("Sex_Bg").localPosition
                    = new Vector3(myRank.Find("Player_Name").GetComponent<UILabel>().width + 30, 2, 0);

                if (rank.sex.Equals("0"))
                {
                    myRank.Find("Player_Name").Find("Sex_Bg").GetComponent<UISprite>().spriteName
                        = "women_flag";
                }
                else if (rank.sex.Equals("1"))
                {
                    myRank.Find("Player_Name").Find("Sex_Bg").GetComponent<UISprite>().spriteName
                        = "man_flag";
                }

                // An empty circleName hides the whole group badge. circleName must not be null,
                // because Equals is called on it.
                if (!rank.circleName.Equals(string.Empty))
                {
                    myRank.Find("Group_Sprite").gameObject.SetActive(true);
                    myRank.Find("Group_Sprite").Find("Group_Name").gameObject.SetActive(true);
                    myRank.Find("Group_Sprite").Find("Group_Name").GetComponent<UILabel>().text = rank.circleName;
                }
                else
                {
                    myRank.Find("Group_Sprite").gameObject.SetActive(false);
                }
                myRank.Find("PlayerNum_Label").GetComponent<UILabel>().text = rank.user_fighting_capacity;
                // Removing this entry shifts the list, so the row loop below starts at the second
                // server entry and page 0 yields at most pageSize - 1 rows.
                GameFactory.GetInstance().rankingList.RemoveAt(0);
            }
            // Counted after My_Rank is handled and before the rows are built, so the next sendRank
            // asks for page 1.
            pageNow++;
            for (int i = 0; i < GameFactory.GetInstance().rankingList.Count; i++)
            {
                // Each remaining entry gets a fresh Rank_List prefab and follows the same medal,
                // head, name and badge rules as My_Rank.
                GameObject item = Instantiate(Resources.Load("Prefabs/UI/Rank_List")) as GameObject;
                if (GameFactory.GetInstance().rankingList[i].rank.Equals(1))
                {
                    item.transform.Find("Rank_Num").gameObject.SetActive(true);
                    item.transform.Find("Rank_Num").GetComponent<UISprite>().spriteName = "rank_1_bg";
                    item.transform.Find("Label").gameObject.SetActive(false);
                }
                else if (GameFactory.GetInstance().rankingList[i].rank.Equals(2))
                {
                    item.transform.Find("Rank_Num").gameObject.SetActive(true);
                    item.transform.Find("Rank_Num").GetComponent<UISprite>().spriteName = "rank_2_bg";
                    item.transform.Find("Label").gameObject.SetActive(false);
                }
                else if (GameFactory.GetInstance().rankingList[i].rank.Equals(3))
                {
                    item.transform.Find("Rank_Num").gameObject.SetActive(true);
                    item.transform.Find("Rank_Num").GetComponent<UISprite>().spriteName = "rank_3_bg";
                    item.transform.Find("Label").gameObject.SetActive(false);
                }
                else
                {
                    item.transform.Find("Rank_Num").gameObject.SetActive(false);
                    item.transform.Find("Label").gameObject.SetActive(true);
                    item.transform.Find("Label").GetComponent<UILabel>().text
                        = GameFactory.GetInstance().rankingList[i].rank + "";
                }

                if (GameFactory.GetInstance().rankingList[i].sex.Equals("0"))
                {
                    item.transform.Find("Head").GetComponent<UITexture>().mainTexture
                        = Resources.Load<Texture>("Textures/woman");
                }
                else if (GameFactory.GetInstance().rankingList[i].sex.Equals("1"))
                {
                    item.transform.Find("Head").GetComponent<UITexture>().mainTexture
                        = Resources.Load<Texture>("Textures/man");
                }

                AsyncImageDownload.Instance.SetAsyncImage(GameFactory.GetInstance().rankingList[i].icon, item.transform.Find("Head").GetComponent<UITexture>());
                item.transform.Find("Player_Name").GetComponent<UILabel>().text = GameFactory.GetInstance().rankingList[i].uname;
                item.transform.Find("Player_Name").GetComponent<UILabel>().keepCrispWhenShrunk = UILabel.Crispness.OnDesktop;
                item.transform.Find("Player_Name").Find("Sex_Bg").localPosition
                    = new Vector3(item.transform.Find("Player_Name").GetComponent<UILabel>().width + 30, 2, 0);

                if (GameFactory.GetInstance().rankingList[i].sex.Equals("0"))
                {
                    item.transform.Find("Player_Name").Find("Sex_Bg").GetComponent<UISprite>().spriteName
                        = "women_flag";
                }
                else if (GameFactory.GetInstance().rankingList[i].sex.Equals("1"))
                {
                    item.transform.Find("Player_Name").Find("Sex_Bg").GetComponent<UISprite>().spriteName
                        = "man_flag";
                }

                // A non-empty name activates only Group_Name and leaves Group_Sprite as the prefab
                // has it. An empty name hides the badge.
                if (!(GameFactory.GetInstance().rankingList[i].circleName.Equals(string.Empty)))
                {
                    item.transform.Find("Group_Sprite").Find("Group_Name").gameObject.SetActive(true);
                    item.transform.Find("Group_Sprite").Find("Group_Name").GetComponent<UILabel>().text = GameFactory.GetInstance().rankingList[i].circleName;
                }
                else
                {
                    item.transform.Find("Group_Sprite").gameObject.SetActive(false);
                }
                item.transform.Find("PlayerNum_Label").GetComponent<UILabel>().text
                    = GameFactory.GetInstance().rankingList[i].user_fighting_capacity;

                GameFactory.GetInstance().rankingObjList.Add(item);
                // Reparenting keeps the world transform, so scale and local position are set after
                // it.
                item.transform.parent = GameFactory.GetInstance().scrollView.transform.Find("Ranking").Find("Grid");
                item.transform.localScale = new Vector3(1f, 1f, 1f);
                item.transform.localPosition = new Vector3(0f, high_y, 0f);
                high_y += high_interval;
            }
            // An empty page ends the list: no more pulls ask, else each frame of a pull asked for the next.
            updateRanking_bool = GameFactory.GetInstance().rankingList.Count == 0;
            // Adds the panel's offset for the content's lower bound, which moves the threshold as
            // the list grows.
            constraint += ranking_view.panel.CalculateConstrainOffset(ranking_view.bounds.min, ranking_view.bounds.min);
        }

        //更新列表
        if (((constraint.y + scrollInitY + 30) < ranking_view.transform.localPosition.y) && !updateRanking_bool)
        {
            // Fires once the view's local y passes constraint.y + 50. The flag is set before the
            // network check, so when offline no further request is tried until the object is
            // enabled again.
            updateRanking_bool = true;
            if (GameStatus.NetWorkStatus())
            {
                sendRank();
            }
            else
            {
                GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().cannotConnect();
            }
        }
    }

    //是否外显
    public void UIActive(GameObject obj)
    {
        // Dispatches on the clicked object's name, and unknown names do nothing.
        switch (obj.name)
        {
            case "Exit_Button":
                if (!rankRule.activeSelf)//没有规则UI的时候
                {
                    // Exit returns to the home page and hides both the ranking UI and its scroll
                    // view.
                    GameFactory.GetInstance().homePageUI.SetActive(true);
                    GameFactory.GetInstance().otherUI.transform.Find("Ranking").gameObject.SetActive(false);
                    GameFactory.GetInstance().scrollView.transform.Find("Ranking").gameObject.SetActive(false);
                }
                break;
            case "RankingRule_Button":
                if (!rankRule.activeSelf)
                {
                    rankRule.SetActive(true);
                }
                break;
            case "RuleBack_Button":
                // RuleBack closes the rule panel whatever its current state.
                rankRule.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Builds the request as a JSON object with userID 1, circleID 0, rankType 5 and type 1, plus
    /// the player's userCode and the current paging, for example
    /// {"userID":1,...,"pageNow":0,"pageSize":10}. It passes this to the current Android activity's
    /// encryption method under the name DownloadRank, so it works only in an Android player.
    /// </summary>
    private void sendRank()
    {
        string rankString = string.Empty;
        StringBuilder stringBuilder = new StringBuilder();
        JsonWriter writer = new JsonWriter(stringBuilder);

        writer.WriteObjectStart();
        writer.WritePropertyName("userID");
        writer.Write(1);
        writer.WritePropertyName("userCode");
        writer.Write(GameFactory.GetInstance().playerModel.userCode);
        writer.WritePropertyName("circleID");
        writer.Write(0);
        writer.WritePropertyName("rankType");
        writer.Write(5);
        writer.WritePropertyName("type");
        writer.Write(1);
        writer.WritePropertyName("pageNow");
        writer.Write(pageNow);
        writer.WritePropertyName("pageSize");
        writer.Write(pageSize);
        writer.WriteObjectEnd();

        rankString = stringBuilder.ToString();
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("encryption", "DownloadRank", rankString);
    }
}
