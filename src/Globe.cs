/*
 * Static paging state: ExpressionUI sets it up, and MoveExpression changes the page.
 */
using UnityEngine;

public class Globe
{
    public static GameObject listPanel;
    public static int listCount;
    public static int listCurrentIndex;
    public static int listOffset;
}
