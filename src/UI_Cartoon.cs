/*
 * A tap-driven picture story. Cartoons holds pages, and each child of a page is a panel that may
 * carry a TweenAlpha and a TweenPosition. Update counts taps: the first tap starts the PlayTween
 * coroutine for the current panel, and a second tap calls EndTween to snap it to its end state.
 * Once the last panel of a page is passed, the next page is shown. After the last page, PlayTween
 * closes the UI and sends "Is_Play_Cartoon". OnHide rewinds every tween so the story can play
 * again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class UI_Cartoon : UIBase
{
    public GameObject[] Cartoons;
    /// <summary>
    /// currentPic is the panel index within the page currentCartoon, and clickCount counts taps on
    /// that panel.
    /// </summary>
    int currentPic=0;
    int currentCartoon=0;
    int clickCount = 0;
    public enum ePlayType
    {
        AlphaOnly,
            PositionOnly,
            AlphaFirst,
            PositionFirst,
            Both,
            Null,
    }
    /// <summary>
    /// This is replaced on every tap by ReturnType.
    /// </summary>
    ePlayType playType = ePlayType.AlphaFirst;
    /// <summary>
    /// Advances to the next panel, as the ends of PlayTween and EndTween also do.
    /// </summary>
    public void OnFinish(){currentPic++;}
    protected override void OnHide()
    {
        base.OnHide();
        for (int i = 0; i < Cartoons.Length; i++)
        {
            for (int j = 0; j < Cartoons[i].transform.childCount; j++)
            {
                // A Unity component tests false when absent, so panels without a tween are
                // skipped.
                if (GetTweenAlpha(i,j))
                {
                    Cartoons[i].transform.GetChild(j).GetComponent<UISprite>().alpha = GetTweenAlpha(i, j).from;
                    GetTweenAlpha(i, j).enabled=false;
                }
                if (GetTweenPosition(i, j))
                {
                    Cartoons[i].transform.GetChild(j).transform.localPosition = GetTweenPosition(i, j).from;
                    GetTweenPosition(i, j).enabled = false;
                }
            }
        }
        // After the rewind, the second panel of page 0 is made transparent and the first panel's
        // alpha tween is enabled again.
        Cartoons[0].transform.GetChild(1).GetComponent<UISprite>().alpha = 0;
        GetTweenAlpha(0, 0).enabled = true;
    }
    protected override void OnShow()
    {
        base.OnShow();
        currentPic=0;
        currentCartoon = 0;
        clickCount = 0;
       
        ShowCratoon();
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            clickCount++;
            // Once currentPic is past the last child, the next page is selected and shown. On the
            // last page this makes currentCartoon equal to Cartoons.Length, which PlayTween treats
            // as the end of the story.
            if (currentPic > Cartoons[currentCartoon].transform.childCount-1 )
            {
                currentCartoon++;
                currentPic=0;
               ShowCratoon();
            }
           
            // For example, page 0, panel 1 gives Both.
            playType = ReturnType();
            // The first tap plays the panel's animation. A second tap while it plays snaps it to its
            // end state and resets the tap count.
            if (clickCount == 1)
            {
                // PlayTween is started by name so that EndTween can stop it with
                // StopCoroutine("PlayTween").
                StartCoroutine("PlayTween");
                
            }
            else if (clickCount == 2)
            {
               
                EndTween();
            }
        }
    }
    IEnumerator PlayTween()
    {
        // End of the story: on a first game it sends true and sets IsFirstGame to 1; afterwards it
        // sends false.
        if (currentCartoon == Cartoons.Length)
        {
            UIManager.Instance.CloseUI("UI_Cartoon", false);
            if (SaveDataManager.IsFirstGame == 0)
            {
                GlobalEvent.Instance.Notify("Is_Play_Cartoon", true);
                SaveDataManager.IsFirstGame = 1;

            }
            else if (SaveDataManager.IsFirstGame == 1)
            {
                GlobalEvent.Instance.Notify("Is_Play_Cartoon",false);
            }
            
            currentPic++;
            yield break;
        }
        // Each 2 s wait follows a tween start. Both and the single-tween types take 2 s, while
        // AlphaFirst and PositionFirst take 4 s. Null starts nothing and advances at once.
        if (playType == ePlayType.Both)
        {
            GetTweenAlpha(currentCartoon, currentPic).PlayForward();
            GetTweenPosition(currentCartoon, currentPic).PlayForward();
            yield return new WaitForSeconds(2f);
        }
        else if (playType == ePlayType.AlphaFirst)
        {
            GetTweenAlpha(currentCartoon, currentPic).PlayForward();
            yield return new WaitForSeconds(2f);
            GetTweenPosition(currentCartoon, currentPic).PlayForward();
            yield return new WaitForSeconds(2f);
        }
        else if (playType == ePlayType.PositionFirst)
        {
            GetTweenPosition(currentCartoon, currentPic).PlayForward();
            yield return new WaitForSeconds(2f);
            GetTweenAlpha(currentCartoon, currentPic).PlayForward();
            yield return new WaitForSeconds(2f);
        }
        else if (playType == ePlayType.PositionOnly)
        {
            GetTweenPosition(currentCartoon, currentPic).PlayForward();
            yield return new WaitForSeconds(2f);
        }
        else if (playType == ePlayType.AlphaOnly)
        {
            GetTweenAlpha(currentCartoon, currentPic).PlayForward();
            yield return new WaitForSeconds(2f);
        }
        currentPic++;
        // The panel has played out, so the next tap plays the next panel.
        clickCount = 0;

    }
    void EndTween()
    {
        // StopCoroutine with a string only stops coroutines started with the same string, matching
        // the call in Update.
        StopCoroutine("PlayTween");
        if (GetTweenAlpha(currentCartoon, currentPic))
        { 
        // The panel jumps to the tweens' "to" values, and the tweens are disabled so they do not
        // keep running.
        Cartoons[currentCartoon].transform.GetChild(currentPic).GetComponent<UISprite>().alpha = GetTweenAlpha(currentCartoon, currentPic).to;
            GetTweenAlpha(currentCartoon, currentPic).enabled = false;
        }
        if (GetTweenPosition(currentCartoon, currentPic))
        { 
        Cartoons[currentCartoon].transform.GetChild(currentPic).transform.localPosition = GetTweenPosition(currentCartoon, currentPic).to;
            GetTweenPosition(currentCartoon, currentPic).enabled = false;
        }
        currentPic++;
        clickCount = 0;
    }
    /// <summary>
    /// Only the page at currentCartoon is active. When currentCartoon equals Cartoons.Length, every
    /// page is inactive.
    /// </summary>
    public void ShowCratoon()
    {
        for (int i = 0; i < Cartoons.Length; i++)
        {
            if (i == currentCartoon)
            {
                Cartoons[i].SetActive(true);
            }
            else
            {
                Cartoons[i].SetActive(false);
            }
        }
    }
    /// <summary>
    /// The playback style is fixed by page and panel. Page 0 has styles for panels 0 to 3, and any
    /// later panel there gets Null. Page 1 uses AlphaFirst for panel 0 and AlphaOnly after that.
    /// Page 2 is always AlphaOnly, and any other page gets Null.
    /// </summary>
    public ePlayType ReturnType()
    {
        if (currentCartoon == 0)
        {
            if (currentPic == 0)
            {
                return ePlayType.PositionOnly;
            }
            else if (currentPic == 1)
            {
                return ePlayType.Both;
            }
            else if (currentPic == 2)
            {
                return ePlayType.PositionOnly;
            }
            else if (currentPic == 3)
            {
                return ePlayType.AlphaFirst;
            }
        }
        if (currentCartoon == 1)
        {
            if (currentPic == 0)
            {
                return ePlayType.AlphaFirst;
            }
            else
            {
                return ePlayType.AlphaOnly;
            }
        }
        if (currentCartoon == 2)
        {
            return ePlayType.AlphaOnly;
        }

        else{return ePlayType.Null;}
    }
    /// <summary>
    /// Returns null when the panel has no tween of that type; callers test the result before use.
    /// </summary>
    TweenAlpha GetTweenAlpha(int i,int j)
    {
       return Cartoons[i].transform.GetChild(j).GetComponent<TweenAlpha>();
    }
    TweenPosition GetTweenPosition(int i, int j)
    {
        return Cartoons[i].transform.GetChild(j).GetComponent<TweenPosition>();
    }
}
