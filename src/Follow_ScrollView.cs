/*
 * Shows the player's follow list as pages of rows in a scrolling grid and lets each row be
 * cancelled. OnEnable resets the paging state and requests page 0, and the next Update destroys
 * rows left in GameFactory.followObjList and resets the grid and scroll view. After that, Update
 * polls shared flags on gamePlayModel: followBool means followList holds a page to turn into rows,
 * and cancelFollowSuccess means the row stored by ItemOnClick can be removed. Pulling the view
 * past a threshold requests the next page, and updateFollow_bool holds that to one request until a
 * page is built.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Follow_ScrollView : MonoBehaviour
{
    public UIScrollView follow_view;
    /// <summary>
    /// Vertical step between rows in grid units; each new row is placed this far below the previous
    /// one.
    /// </summary>
    private int high_interval = -140;
    private bool removedata = true;
    private int pageSize = 10;
    /// <summary>
    /// Index of the next page to request; it starts at 0 and grows by one each time a page of rows
    /// is built.
    /// </summary>
    private int pageNow = 0;
    private Vector3 constraint = Vector3.zero;
    private int scrollInitY = -10;
    /// <summary>
    /// True while a next-page request is outstanding, so the pull check in Update sends only one
    /// request per page.
    /// </summary>
    private bool updateFollow_bool;
    /// <summary>
    /// Row whose cancel request is pending; while it is non-null, further cancel clicks are ignored
    /// until cancelFollowSuccess clears it.
    /// </summary>
    private GameObject removeObj;

    private int high_y;

    private void OnEnable()
    {
        // Both the network check and loginNetWork must pass before any state is reset; otherwise
        // only InitGame's cannotConnect is called and the paging fields keep their previous
        // values.
        if (GameStatus.NetWorkStatus() && GameFactory.GetInstance().gamePlayModel.loginNetWork)
        {
            // Resetting high_y restarts row placement at 0, and setting removedata makes the next
            // Update clear rows from the previous visit before any page is built.
            pageNow = 0;
            high_y = 0;
            removedata = true;
            updateFollow_bool = false;
            //数据初始化
            constraint = Vector3.zero;
            GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showWaitSmartCallBack();
            //经过连续登录后，发送获取信息的的请求
            //传递服务的名称
            SmartFox.smartListInfo("my_tracking_list", GameFactory.GetInstance().playerModelInfo.uid, pageSize, pageNow);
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
        if (removedata)//退出界面后数据重刷下拉菜单可见
        {
            removedata = false;
            if (GameFactory.GetInstance().followObjList.Count > 0)
            {
                for (int i = 0; i < GameFactory.GetInstance().followObjList.Count; i++)
                {
                    // Destroy takes effect at the end of the frame; the list is cleared right
                    // after, so later lookups only see rows built from now on.
                    Destroy(GameFactory.GetInstance().followObjList[i]);
                }
                GameFactory.GetInstance().followObjList.Clear();
            }
            //这个方法只用在数据改变的时候
            this.gameObject.GetComponent<UIGrid>().keepWithinPanel = false;
            // keepWithinPanel is off while the grid is flagged for repositioning and the Follow
            // view is reset, then turned back on.
            this.gameObject.GetComponent<UIGrid>().repositionNow = true;
            //回到登录时的位置
            GameFactory.GetInstance().scrollView.transform.Find("Follow").GetComponent<UIScrollView>().ResetPosition();
            this.gameObject.GetComponent<UIGrid>().keepWithinPanel = true;
        }
        if (GameFactory.GetInstance().gamePlayModel.followBool)//选择和网络传递的信息
        {
            if (!removedata)
            {
                GameFactory.GetInstance().gamePlayModel.followBool = false;//退出后数据重刷,本判断不可少,不会循环;
                updateFollow_bool = false;
                // The page counter advances before rows are built, so after page 0 arrives pageNow
                // is 1 and the next pull asks for page 1.
                pageNow = pageNow + 1;

                for (int i = 0; i < GameFactory.GetInstance().followList.Count; i++)
                {
                    GameObject follow_obj = (GameObject)Instantiate(Resources.Load("Prefabs/UI/Follow_List"));
                    // ItemOnClick finds a row by comparing this phone-based name with the cancel
                    // button's parent name, so the button must sit directly under the row root.
                    follow_obj.name = GameFactory.GetInstance().followList[i].phone;
                    UIEventListener.Get(follow_obj.transform.Find("Cancel_Button").gameObject).onClick = ItemOnClick;



                    // A sex of 0 or 1 picks the default head texture; any other value keeps the
                    // prefab's texture.
                    if (GameFactory.GetInstance().followList[i].sex == 0)
                    {
                        follow_obj.transform.Find("Head").GetComponent<UITexture>().mainTexture = Resources.Load<Texture>("Textures/woman");
                    }
                    else if (GameFactory.GetInstance().followList[i].sex == 1)
                    {
                        follow_obj.transform.Find("Head").GetComponent<UITexture>().mainTexture = Resources.Load<Texture>("Textures/man");
                    }

                    // With a non-empty icon the Head texture is also handed to AsyncImageDownload.
                    if (!GameFactory.GetInstance().followList[i].icon.Equals(string.Empty))
                    {
                        AsyncImageDownload.Instance.SetAsyncImage(GameFactory.GetInstance().followList[i].icon, follow_obj.transform.Find("Head").GetComponent<UITexture>());
                    }
                    follow_obj.transform.Find("Name_Label").GetComponent<UILabel>().text = GameFactory.GetInstance().followList[i].user_name;

//                   有则显示，无则消失
                    if (!GameFactory.GetInstance().followList[i].circleName.Equals(string.Empty))
                    {
                        follow_obj.transform.Find("Group_Label").gameObject.SetActive(true);
                        follow_obj.transform.Find("Group_Label").GetComponent<UILabel>().text = GameFactory.GetInstance().followList[i].circleName;

                        follow_obj.transform.Find("Group_Post_Label").gameObject.SetActive(true);
                        // An if_captain value other than 0 or 1 leaves the post label text as the
                        // prefab had it.
                        if (GameFactory.GetInstance().followList[i].if_captain == 0)
                        {
                            follow_obj.transform.Find("Group_Post_Label").GetComponent<UILabel>().text = StringConfig.member;
                        }
                        else if (GameFactory.GetInstance().followList[i].if_captain == 1)
                        {
                            follow_obj.transform.Find("Group_Post_Label").GetComponent<UILabel>().text = StringConfig.captain;
                        }
                    }
                    else
                    {
                        follow_obj.transform.Find("Group_Label").gameObject.SetActive(false);
                        follow_obj.transform.Find("Group_Post_Label").gameObject.SetActive(false);
                    }
                    GameFactory.GetInstance().followObjList.Add(follow_obj);
                    follow_obj.transform.parent = GameFactory.GetInstance().scrollView.transform.Find("Follow").Find("Grid");
                    follow_obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                    // high_y is not reset between pages: with pageSize 10 and a step of -140, page
                    // 0 fills 0 down to -1260 and page 1 starts at -1400.
                    follow_obj.transform.localPosition = new Vector3(0, high_y, 0);
                    high_y += high_interval;
                }
                // Adds the panel's constrain offset for the view bounds to constraint, which
                // raises the pull threshold tested below.
                constraint += follow_view.panel.CalculateConstrainOffset(follow_view.bounds.min, follow_view.bounds.min);
            }

        }
        // With constraint.y at 0 and scrollInitY at -10, the request fires once the view's local y
        // passes 20; updateFollow_bool stays true until the next followBool is handled.
        if (constraint.y + scrollInitY + 30 < follow_view.transform.localPosition.y && !updateFollow_bool)
        {
            //下拉加载如下一页
            updateFollow_bool = true;
            SmartFox.smartListInfo("my_tracking_list", GameFactory.GetInstance().playerModelInfo.uid, pageSize, pageNow);
        }
        if (GameFactory.GetInstance().gamePlayModel.cancelFollowSuccess)
        {
            GameFactory.GetInstance().gamePlayModel.cancelFollowSuccess = false;
            // removeObj leaves followObjList before it is destroyed and is then cleared, which
            // allows the next cancel click; repositionNow lets the grid close the gap.
            GameFactory.GetInstance().followObjList.Remove(removeObj);
            Destroy(removeObj);
            removeObj = null;
            this.gameObject.GetComponent<UIGrid>().repositionNow = true;
        }
    }

    private void ItemOnClick(GameObject obj)
    {
        // Only the first matching row is sent while removeObj is null, because the guard below
        // blocks later matches.
        for (int i = 0; i < GameFactory.GetInstance().followObjList.Count; i++)
        {
            if (GameFactory.GetInstance().followObjList[i].name.Equals(obj.transform.parent.name))
            {
                if (GameStatus.NetWorkStatus() && GameFactory.GetInstance().gamePlayModel.loginNetWork)
                {
                    if (removeObj == null)
                    {
                        removeObj = GameFactory.GetInstance().followObjList[i];
                        SmartFox.smartFollow(GameFactory.GetInstance().followObjList[i].transform.name, "2");
                    }
                }
                else
                {
                    GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().cannotConnect();
                }
            }
        }
    }
}
