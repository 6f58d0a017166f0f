/*
 * Static helpers map game ids to sprite and sound names, play the result announcement and create
 * pulsing highlight sprites. For color ids, 1 means red, 2 green and anything else yellow; animal
 * types 1 to 4 have regular sprites and 5 to 8 gold ones.
 */
using UnityEngine;

public class ForestPartyMisc
{
    public ForestPartyMisc()
    {
        
    }

    /// <summary>
    /// Returns the same three names for every id, as a new array on each call.
    /// </summary>
    public static string[] GetColorBtnSpriteById(int id)
    {
        if(id == 0)
        {
            return new string[] { "betBtn1", "betBtn2", "betBtn3" };
        }
        else if (id == 1)
        {
            return new string[] { "betBtn1", "betBtn2", "betBtn3" };
        }
        else
        {
            return new string[] { "betBtn1", "betBtn2", "betBtn3" };
        }
    }

    /// <summary>
    /// Same pattern as GetColorBtnSpriteById.
    /// </summary>
    public static string[] GetZhxSpriteById(int id)
    {
        if (id == 0)
        {
            return new string[] { "zhxBtn1", "zhxBtn2", "zhxBtn3" };
        }
        else if (id == 1)
        {
            return new string[] { "zhxBtn1", "zhxBtn2", "zhxBtn3" };
        }
        else
        {
            return new string[] { "zhxBtn1", "zhxBtn2", "zhxBtn3" };
        }
    }

    /// <summary>
    /// Any id other than 1 or 2, including 0, yields yellow.
    /// </summary>
    public static string GetAniBgSpriteById(int id)
    {
        if (id == 1)
        {
            return "redCircle";
        }
        else if (id == 2)
        {
            return "greenCircle";
        }
        else
        {
            return "yellowCircle";
        }
    }
    
    public static string GetAniSmallBgSpriteById(int id)
    {
        if (id == 1)
        {
            return "smallRedCircle";
        }
        else if (id == 2)
        {
            return "smallGreenCircle";
        }
        else
        {
            return "smallYellowCircle";
        }
    }

    /// <summary>
    /// Any type outside 1 to 7 falls to goldRabbit; the names differ from GetRetAnimalHeadSprName
    /// only for 1 and 4.
    /// </summary>
    public static string GetAnimalHeadSpriteName(int aniType)
    {
        switch (aniType)
        {
            case 1:
                return "smallLion";
            case 2:
                return "panda";
            case 3:
                return "monkey";
            case 4:
                return "hare";
            case 5:
                return "goldLion";
            case 6:
                return "goldPanda";
            case 7:
                return "goldMonkey";
            default:
                return "goldRabbit";
        }
    }

    public static string GetRetAnimalHeadSprName(int aniType)
    {
        switch (aniType)
        {
            case 1:
                return "lion";
            case 2:
                return "panda";
            case 3:
                return "monkey";
            case 4:
                return "rabbit";
            case 5:
                return "goldLion";
            case 6:
                return "goldPanda";
            case 7:
                return "goldMonkey";
            default:
                return "goldRabbit";
        }
    }

    /// <summary>
    /// Any id other than 1 or 2 returns xText.
    /// </summary>
    public static string GetBookMakerStateSpriteName(int id)
    {
        switch (id)
        {
            case 1:
                return "zText";
            case 2:
                return "hText";
            default:
                return "xText";
        }
    }

    public static string GetUnderFrameSpriteName(int id)
    {
        switch (id)
        {
            case 1:
                return "redUnderFrame";
            case 2:
                return "greenUnderFrame";
            default:
                return "yellowUnderFrame";
        }
    }

    public static string GetRetColorSpriteById(int id)
    {
        if (id == 1)
        {
            return "retRed";
        }
        else if (id == 2)
        {
            return "retGreen";
        }
        else
        {
            return "retYellow";
        }
    }

    /// <summary>
    /// In ThreeAutoFire, uses the color and animal of the round given by the logic's
    /// GetThreeAutoFireID, otherwise the single result. Animal types n and n+4 share a clip: color
    /// 2 with animal 7 plays greenMonkey.mp3. An unknown color or animal leaves the name empty, and
    /// then nothing plays; nothing plays while hidden either.
    /// </summary>
    public static void PlayRetSound()
    {
        string audioFileName = string.Empty;

        int pointerRes = 0;
        int aniRes = 0;

        if (ForestPartyManager.instance.m_data.gameRetData.ResultType == (int)FpGameRetData.FpResult_E.ThreeAutoFire)
        {
            pointerRes = ForestPartyManager.instance.m_data.gameRetData.GetColorType(ForestPartyManager.instance.m_gameLogic.GetThreeAutoFireID());
            aniRes = ForestPartyManager.instance.m_data.gameRetData.GetAniType(ForestPartyManager.instance.m_gameLogic.GetThreeAutoFireID());
        }
        else
        {
            pointerRes= ForestPartyManager.instance.m_data.gameRetData.ColorType;
            aniRes = ForestPartyManager.instance.m_data.gameRetData.AnimalType;
        }

        switch (pointerRes)
        {
            case 1: //red
                switch (aniRes)
                {
                    case 1:
                    case 5:
                        audioFileName = "redLion.mp3";
                        break;
                    case 2:
                    case 6:
                        audioFileName = "redPanda.mp3";
                        break;
                    case 3:
                    case 7:
                        audioFileName = "redMonkey.mp3";
                        break;
                    case 4:
                    case 8:
                        audioFileName = "redRabbit.mp3";
                        break;
                }
                break;
            case 2: //green
                switch (aniRes)
                {
                    case 1:
                    case 5:
                        audioFileName = "greenLion.mp3";
                        break;
                    case 2:
                    case 6:
                        audioFileName = "greenPanda.mp3";
                        break;
                    case 3:
                    case 7:
                        audioFileName = "greenMonkey.mp3";
                        break;
                    case 4:
                    case 8:
                        audioFileName = "greenRabbit.mp3";
                        break;
                }
                break;
            case 3: //yellow
                switch (aniRes)
                {
                    case 1:
                    case 5:
                        audioFileName = "yellowLion.mp3";
                        break;
                    case 2:
                    case 6:
                        audioFileName = "yellowPanda.mp3";
                        break;
                    case 3:
                    case 7:
                        audioFileName = "yellowMonkey.mp3";
                        break;
                    case 4:
                    case 8:
                        audioFileName = "yellowRabbit.mp3";
                        break;
                }
                break;
            default:
                break;
        }

        if (audioFileName != string.Empty && ForestPartyManager.instance.IsShow)
        {
            AudioManager.instance.PlayAudio(audioFileName, 0.0f, false, 0.0f, false);
        }
    }

    /// <summary>
    /// Creates a centred sprite whose alpha fades from 1 to 0. onFinishedTa reverses the fade on
    /// every finish, so the sprite pulses until it is destroyed after duration seconds. Does
    /// nothing without a parent.
    /// </summary>
    public static void highlightCurItem(GameObject parentPanel, UIAtlas atlas, string spriteName, Vector3 localScale, Vector3 localPos, float duration)
    {
        if(parentPanel != null)
        {
            GameObject spGameObject = NGUIComponentFactory.createSprite<UISprite>(parentPanel, spriteName, atlas, spriteName, localScale, localPos, UIWidget.Pivot.Center, false);
            TweenAlpha ta = spGameObject.AddComponent<TweenAlpha>();
            ta.onFinishedAndDisabled = new UITweener.OnFinished(onFinishedTa);
            ta.from = 1.0f;
            ta.to = 0.0f;

            // The delayed destroy is what ends the pulsing.
            MonoBehaviour.Destroy(spGameObject, duration);
        }
    }

    /// <summary>
    /// Swaps from and to and replays forward, so successive runs alternate fading out and in.
    /// </summary>
    private static void onFinishedTa(UITweener tween)
    {
        TweenAlpha ta = (TweenAlpha)tween;
        float tem = ta.from;
        ta.from = ta.to;
        ta.to = tem;
        ta.Reset();
        ta.Play(true);
    }
}
