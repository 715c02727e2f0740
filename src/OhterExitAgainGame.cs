/*
 * Shows for three seconds after each enable, then swaps itself for the Success or Fail panel of
 * gameoverUI, depending on whether this player's uid matches the winner.
 */
using UnityEngine;
using System;

public class OhterExitAgainGame : MonoBehaviour
{
    private float showTime = 3f;
    void OnEnable()
    {
        showTime = 3f;

    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (showTime > 0)
        {
            showTime -= Time.deltaTime;
        }
        else
        {
            // Deactivating this object stops Update, so the swap happens once per showing.
            if (GameFactory.GetInstance().gamePlayModel.winnerUsercode.Equals(GameFactory.GetInstance().playerModel.uid))
            {
                GameFactory.GetInstance().gameoverUI.transform.Find("Success").gameObject.SetActive(true);
                this.gameObject.SetActive(false);
            }
            else
            {
                GameFactory.GetInstance().gameoverUI.transform.Find("Fail").gameObject.SetActive(true);
                this.gameObject.SetActive(false);
            }
        }
    }
}
