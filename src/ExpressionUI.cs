/*
 * Builds the page-indicator dots for the expression list and keeps the highlight dot on the
 * current page. It also publishes the list panel, the page count and the page width into Globe for
 * MoveExpression.
 */
using UnityEngine;

public class ExpressionUI : MonoBehaviour {
	
	public GameObject prefabHui;
	public GameObject prefabBai;
	
	public Transform point;
	
	private GameObject bai;

       private int start;
	 private int count = 3;

    void Start()
    {
        Globe.listPanel = this.gameObject;
        InitPanel();
    }
	void Update()
	{
        SetBaiPos();
	}
	void InitPanel()
    {
        int num = count;
        // Dots sit 16 units apart, centred on point. With count 3, width is 32 and start is -16,
        // so the dots land at -16, 0 and 16.
        int width = (num - 1) * 16;
        start = -width / 2;
       
        for (int i = 0; i < num; i++)
        {
            GameObject dot = GameObject.Instantiate(prefabHui);
            dot.transform.parent = point;
            dot.transform.localPosition = new Vector3(start + i * 16, 0, 0);
            dot.transform.localScale = new Vector3(1, 1, 1);
            dot.GetComponent<UISprite>().depth = 4;
        }
        // listCount holds the highest page index, not the number of pages.
        Globe.listCount = num - 1;
        Globe.listOffset = 760;
        Globe.listCurrentIndex = 0;

        bai = GameObject.Instantiate(prefabBai);
        bai.GetComponent<UISprite>().depth = 5;
        SetBaiPos();
    }

    void SetBaiPos()
    {
        bai.transform.parent = point;
        bai.transform.localPosition = new Vector3(start + Globe.listCurrentIndex * 16, 0, -10);
        bai.transform.localScale = new Vector3(1, 1, 1);
    }
}
