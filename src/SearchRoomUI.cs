/*
 * A room search panel that clears the room number input when shown. On join, it sends the typed
 * number unless the label still shows the placeholder text.
 */
using UnityEngine;

public class SearchRoomUI : MonoBehaviour
{
    UILabel input_Label;

    private void OnEnable()
    {
        // The label is cached here and OnActive reads it, so OnActive depends on OnEnable having
        // run first.
        input_Label = gameObject.transform.Find("InputRoomNum").Find("Label").GetComponent<UILabel>();
        gameObject.transform.Find("InputRoomNum").GetComponent<UIInput>().value = string.Empty;
        input_Label.text = StringConfig.inputRoomName;
    }

    void Start() { }

    void Update() { }

    public void OnActive(GameObject obj)
    {
        switch (obj.name)
        {
            case "JoinRoom_Button":

                // A label still equal to the placeholder is treated as empty input: a toast is
                // shown and no request is sent.
                if (input_Label.text.Equals(StringConfig.inputRoomName))
                {
                    GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showToast(StringConfig.joinPrivateRoomFail);
                }
                else
                {
                    GameFactory.GetInstance().roomModel.roomNumber = input_Label.text;
                    SmartFox.smartJoinPrivateRoom(input_Label.text);
                }

                break;
            case "Close_JoinRoom_Button":

                GameFactory.GetInstance().homePageUI.transform.Find("Message").gameObject.SetActive(true);
                gameObject.SetActive(false);
                break;
        }
    }
}
