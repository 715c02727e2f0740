/*
 * When this panel is enabled it matches the game-play model's winner code against the uids of the
 * two watched players and fills the Winner and Loser heads. Each head gets the player's name, then
 * a default texture picked by the sex code, then an asynchronous photo download aimed at the same
 * head. All data is read from the shared GameFactory singleton. If neither uid matches, nothing is
 * written, so the heads keep whatever they showed last time. The back button restores the home
 * page and its Room list and hides the spectator UI.
 */
using UnityEngine;

public class SpectatorGameOverUI : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// OnEnable runs on every activation, not once like Start, so the heads are rebuilt each time a
    /// watched game ends and this panel is shown again.
    /// </summary>
    void OnEnable()
    {
        // The first watched player is the winner here, so that player fills the Winner head and
        // the other fills the Loser head; the else-if below is the mirror case.
        if(GameFactory.GetInstance().spectatorPlayerModel.uid.Equals(GameFactory.GetInstance().gamePlayModel.winnerUsercode))
        {
            gameObject.transform.Find("Winner").transform.Find("WinnerHead").transform.Find("Label").GetComponent<UILabel>().text = GameFactory.GetInstance().spectatorPlayerModel.playerName;

            // Only codes 0 and 1 change the texture; any other code leaves the texture from the
            // previous game in place.
            if (GameFactory.GetInstance().spectatorPlayerModel.playerSex == 0)
            {
                gameObject.transform.Find("Winner").transform.Find("WinnerHead").GetComponent<UITexture>().mainTexture = UnityEngine.Resources.Load<Texture>("Textures/woman");
            }
            else if (GameFactory.GetInstance().spectatorPlayerModel.playerSex == 1)
            {
                gameObject.transform.Find("Winner").transform.Find("WinnerHead").GetComponent<UITexture>().mainTexture = UnityEngine.Resources.Load<Texture>("Textures/man");
            }

            // The default texture above stays until this download call acts;
            // GetComponentInChildren also checks the object itself first, so this targets
            // WinnerHead's own UITexture when it has one.
            AsyncImageDownload.Instance.SetAsyncImage(GameFactory.GetInstance().spectatorPlayerModel.playerPhoto, gameObject.transform.Find("Winner").transform.Find("WinnerHead").GetComponentInChildren<UITexture>());

            gameObject.transform.Find("Loser").transform.Find("LoserHead").transform.Find("Label").GetComponent<UILabel>().text = GameFactory.GetInstance().spectatorPlayerModelAnother.playerName;
            if (GameFactory.GetInstance().spectatorPlayerModelAnother.playerSex == 0)
            {
                gameObject.transform.Find("Loser").transform.Find("LoserHead").GetComponent<UITexture>().mainTexture = UnityEngine.Resources.Load<Texture>("Textures/woman");
            }
            else if (GameFactory.GetInstance().spectatorPlayerModelAnother.playerSex == 1)
            {
                gameObject.transform.Find("Loser").transform.Find("LoserHead").GetComponent<UITexture>().mainTexture = UnityEngine.Resources.Load<Texture>("Textures/man");
            }
            AsyncImageDownload.Instance.SetAsyncImage(GameFactory.GetInstance().spectatorPlayerModelAnother.playerPhoto, gameObject.transform.Find("Loser").transform.Find("LoserHead").GetComponentInChildren<UITexture>());
        }
        else if (GameFactory.GetInstance().spectatorPlayerModelAnother.uid.Equals(GameFactory.GetInstance().gamePlayModel.winnerUsercode))
        {
            gameObject.transform.Find("Winner").transform.Find("WinnerHead").transform.Find("Label").GetComponent<UILabel>().text = GameFactory.GetInstance().spectatorPlayerModelAnother.playerName;

            if (GameFactory.GetInstance().spectatorPlayerModelAnother.playerSex == 0)
            {
                gameObject.transform.Find("Winner").transform.Find("WinnerHead").GetComponent<UITexture>().mainTexture = UnityEngine.Resources.Load<Texture>("Textures/woman");
            }
            else if (GameFactory.GetInstance().spectatorPlayerModelAnother.playerSex == 1)
            {
                gameObject.transform.Find("Winner").transform.Find("WinnerHead").GetComponent<UITexture>().mainTexture = UnityEngine.Resources.Load<Texture>("Textures/man");
            }

            AsyncImageDownload.Instance.SetAsyncImage(GameFactory.GetInstance().spectatorPlayerModelAnother.playerPhoto, gameObject.transform.Find("Winner").transform.Find("WinnerHead").GetComponentInChildren<UITexture>());

            gameObject.transform.Find("Loser").transform.Find("LoserHead").transform.Find("Label").GetComponent<UILabel>().text = GameFactory.GetInstance().spectatorPlayerModel.playerName;
            if (GameFactory.GetInstance().spectatorPlayerModel.playerSex == 0)
            {
                gameObject.transform.Find("Loser").transform.Find("LoserHead").GetComponent<UITexture>().mainTexture = UnityEngine.Resources.Load<Texture>("Textures/woman");
            }
            else if (GameFactory.GetInstance().spectatorPlayerModel.playerSex == 1)
            {
                gameObject.transform.Find("Loser").transform.Find("LoserHead").GetComponent<UITexture>().mainTexture = UnityEngine.Resources.Load<Texture>("Textures/man");
            }
            AsyncImageDownload.Instance.SetAsyncImage(GameFactory.GetInstance().spectatorPlayerModel.playerPhoto, gameObject.transform.Find("Loser").transform.Find("LoserHead").GetComponentInChildren<UITexture>());
        }
    }

    public void OnActive(GameObject obj)
    {
        // Only Back_Button is handled; any other button name falls through and does nothing.
        switch (obj.name)
        {
            case "Back_Button":
                GameFactory.GetInstance().homePageUI.SetActive(true);
                GameFactory.GetInstance().scrollView.transform.Find("Room").gameObject.SetActive(true);
                GameFactory.GetInstance().spectatorUI.SetActive(false);
                break;
        }
    }
}
