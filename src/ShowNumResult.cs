/*
 * Draws numbers as one sprite per character, inside a new panel under parent. Each character,
 * prefixed by headstr, is used as both the sprite name and the object name, and sprites are spaced
 * numberScale.x apart. The panel stays inactive while sprites are added and placed, then is shown.
 * The overloads differ in alignment: centred (optionally followed by a suffix sprite),
 * left-aligned at pos, or right-aligned with the last character at pos.
 */
using UnityEngine;

public class ShowNumResult   //将计分改成计算的单例
{
    /// <summary>
    /// Built once by the static constructor, which the runtime runs only once, so the lock guards a
    /// single call.
    /// </summary>
    private static readonly ShowNumResult c_instance;
    public static ShowNumResult instance
    {
        get { return c_instance; }
    }

    private static readonly byte[] c_staticLocker = new byte[0];
    static ShowNumResult()
    {
        if (c_instance == null)
        {
            lock (c_staticLocker)
            {
                if (c_instance == null)
                {
                    c_instance = new ShowNumResult();
                }
            }
        }
    }

    /// <summary>
    /// Centres horizontally on the parent and ignores pos.x: "123" with numberScale.x 20 is 60
    /// wide, so the panel goes to x = -30 and the digits' left edges sit at -30, -10 and 10.
    /// </summary>
    public void createNumSprite(GameObject parent, UIAtlas Atlas, string strNumber, Vector3 pos, Vector3 numberScale, string headstr ="" ) // number file name design
    {
        GameObject panel = NGUIComponentFactory.createPanel(parent, "Number(panel)", new Vector3(0f, 0f, -1f), false);
        panel.SetActive(false);

        int length = strNumber.Length;
        for (int i =0;i<length;i++ )
        {
            string filename = strNumber[i].ToString();

            filename = headstr + filename;

            NGUIComponentFactory.createSprite<UISprite>(panel, filename, Atlas, filename, numberScale,
                                          new Vector3(0f + i * numberScale.x, 0f, 0f), UIWidget.Pivot.Left, false);
        }
        //居中设置

        float totalWidth = length * numberScale.x;

        panel.transform.localPosition = new Vector3(-(totalWidth / 2), pos.y, pos.z);
        panel.SetActive(true);
    }

    public void createNumSprite(GameObject parent, UIAtlas Atlas, string strNumber, string spriteName, Vector3 pos, Vector3 numberScale, string headstr = "")
    {
        GameObject panel = NGUIComponentFactory.createPanel(parent, "Number(panel)", new Vector3(0f, 0f, -1f), false);
        panel.SetActive(false);
        int length = strNumber.Length;
        int i;
        for (i = 0; i < length; i++)
        {
            string filename = strNumber[i].ToString();

            filename = headstr + filename;

            NGUIComponentFactory.createSprite<UISprite>(panel, filename, Atlas, filename, numberScale,
                                          new Vector3(0f + i * numberScale.x, 0f, 0f), UIWidget.Pivot.Left, false);
        }
        // The suffix sprite follows the last digit, and the total width adds its localScale.x:
        // "12" at 20 plus a 30-wide suffix gives 70, so the panel goes to x = -35.
        GameObject nameSprite = NGUIComponentFactory.createSprite<UISprite>(panel, spriteName, Atlas, spriteName, new Vector3(0f + i * numberScale.x, -0f, 0f), UIWidget.Pivot.Left, true);
        UISprite name =nameSprite.GetComponent<UISprite>();
        float totalWidth = name.transform.localScale.x + length * numberScale.x;

        //居中设置
        panel.transform.localPosition = new Vector3(-(totalWidth / 2), pos.y, pos.z);
        panel.SetActive(true);
    }

    /// <summary>
    /// pos.x is the left edge of the first character.
    /// </summary>
    public void createNumSpriteLeft(GameObject parent, UIAtlas Atlas, string strNumber, Vector3 pos, Vector3 numberScale, string headstr = "") // number file name design
    {
        GameObject panel = NGUIComponentFactory.createPanel(parent, "Number(panel)", new Vector3(0f, 0f, -1f), false);
        panel.SetActive(false);

        int length = strNumber.Length;
        for (int i = 0; i < length; i++)
        {
            string filename = strNumber[i].ToString();
            filename = headstr + filename;

            NGUIComponentFactory.createSprite<UISprite>(panel, filename, Atlas, filename, numberScale,
                                          new Vector3(0f + i * numberScale.x, 0f, 0f), UIWidget.Pivot.Left, false);
        }
        //左对齐
        panel.transform.localPosition = new Vector3(pos.x, pos.y, pos.z);
        panel.SetActive(true);
    }

    /// <summary>
    /// Walks the string backwards so the last character sits at x = 0 with a right pivot, and
    /// earlier ones extend left: "45" at 20 puts 5 at 0 and 4 at -20, relative to pos.
    /// </summary>
    public void createNumSpriteRight(GameObject parent, UIAtlas Atlas, string strNumber, Vector3 pos, Vector3 numberScale, string headstr = "") // number file name design
    {
        GameObject panel = NGUIComponentFactory.createPanel(parent, "Number(panel)", new Vector3(0f, 0f, -1f), false);
        panel.SetActive(false);

        int length = strNumber.Length;
        int num = 0;
        for (int i = length - 1; i >= 0; i--)
        {
            string filename = strNumber[i].ToString();
            filename = headstr + filename;

            NGUIComponentFactory.createSprite<UISprite>(panel, filename, Atlas, filename, numberScale,
                                          new Vector3(-numberScale.x * num, 0f, 0f), UIWidget.Pivot.Right, false);
            num++;
        }
        //由右对齐
        panel.transform.localPosition = new Vector3(pos.x, pos.y, pos.z);
        panel.SetActive(true);
    }
}
