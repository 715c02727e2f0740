/*
 * A scrolling banner: each enable puts the label at x 370 and waits one second. It then moves the
 * label left 150 units per second until it passes x = -(width + 370), and hides the parent.
 */
using UnityEngine;

public class WorldMessage : MonoBehaviour
{
    UILabel label;

    int length;

    float loadTime;

    private void OnEnable()
    {
        gameObject.transform.localPosition = new Vector3(370, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
        label = gameObject.GetComponent<UILabel>();
        label.keepCrispWhenShrunk = UILabel.Crispness.OnDesktop;
        length = label.width;
        loadTime = 1f;
    }

    void Start() { }

    void Update()
    {
        if (loadTime <= 0)
        {
            // For example, a 500-wide label stops at -870 after travelling 1240 units, about 8.3
            // seconds.
            if (gameObject.transform.localPosition.x > -length - 370)
            {
                gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x - 150f * Time.deltaTime, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
            }
            else
            {
                gameObject.transform.parent.gameObject.SetActive(false);
            }
        }
        else
        {
            loadTime -= Time.deltaTime;
        }
    }
}
