/*
 * Runs a paid bonus spin. StartBonusGame charges 1000 coins, sets isStart and locks both buttons.
 * StartBounsX then scrolls the imgBonus row left for 7 to 10 seconds, wrapping any image that
 * passes minx to the right end. CheckX picks the image nearest the check marker, and
 * AwardAnimation pulls it in, pulses it and returns it. AwardAnimation then clears isStart,
 * unlocks the buttons and calls GetAward with that image's index. StartBounsRotate and CheckAngle
 * make the same pick by angle on a rotating parent instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Bonus : MonoBehaviour
{
    public static Bonus Instance;
    public Button btnBack;
    public Button btnStart;
    public Image[] imgBonus;
    public Image check;
    public AnimationCurve ac;
    public AnimationCurve ac2;
    /// <summary>
    /// Local x left edge past which an image wraps; it is reset to -477 at the start of each spin.
    /// </summary>
    float minx;

    public bool isStart;
    public bool IsOK
    {
        get
        {
            return !isStart;
        }
    }

    private void Awake()
    {
        btnStart.onClick.AddListener(() => { StartBonusGame(); });
    }

    public void StartBonusGame()
    {
        if (!isStart)
        {
            // The spin starts only when GetCoins returns true, and the coin and ticket labels are
            // refreshed right after.
            if (PlayerManager.Instance.GetCoins(1000))
            {
                isStart = true;
                btnBack.interactable = false;
                btnStart.interactable = false;
                StartCoroutine(StartBounsX());

                PanelBase<CarsView>.Instance.UpdateTickets();
                PanelBase<CarsView>.Instance.UpdateCoins();
            }
            else
            {
                MessageWindow.Instance.ShowMessage("NOT Enough Coins");
            }
        }
    }

    public void BackBonusGame()
    {
        // Closing is refused while a spin runs, so the award animation can finish and restore the
        // buttons.
        if (isStart) return;
        check.transform.parent.gameObject.SetActive(false);
    }

    IEnumerator StartBounsX()
    {
        minx = -477;
        float t = 0f;
        // Integer arguments select the int overload of Random.Range, so speed is 400 to 599 and
        // time is 7 to 10 seconds.
        float speed = UnityEngine.Random.Range(400, 600);
        float speed2 = 0;
        int time = UnityEngine.Random.Range(7, 11);

        while (t <= time)
        {
            // Yielding a float waits only one frame, so t grows once per frame by Time.deltaTime.
            yield return 1f;
            t += Time.deltaTime;

            // Speed follows curve ac over normalized progress: with time 8 and t 4, speed2 is
            // ac(0.5) times speed.
            speed2 = ac.Evaluate(t / time) * speed;
            for (int i = 0; i < imgBonus.Length; i++)
            {
                imgBonus[i].rectTransform.Translate(Vector3.left * Time.deltaTime * speed2);
            }

            // Wrapping runs in index order, so image i is placed after image i-1's already updated
            // position, one image-0 width further right. Image 0 follows the last image instead.
            // For example, if the previous image sits at x 300 and the width is 160, the wrapped
            // image moves to 460.
            for (int i = 0; i < imgBonus.Length; i++)
            {
                Vector3 v3 = imgBonus[i].rectTransform.localPosition;
                if (v3.x <= minx)
                {
                    if (i == 0)
                    {
                        imgBonus[0].rectTransform.localPosition = new Vector3(imgBonus[imgBonus.Length - 1].rectTransform.localPosition.x + imgBonus[0].rectTransform.sizeDelta.x, imgBonus[0].rectTransform.localPosition.y, imgBonus[0].rectTransform.localPosition.z);
                    }
                    else
                    {
                        imgBonus[i].rectTransform.localPosition = new Vector3(imgBonus[i - 1].rectTransform.localPosition.x + imgBonus[0].rectTransform.sizeDelta.x, imgBonus[i - 1].rectTransform.localPosition.y, imgBonus[i - 1].rectTransform.localPosition.z);
                    }
                }
            }
        }
        CheckX();
    }

    void CheckX()
    {
        int nearest = 0;
        for (int i = 0; i < imgBonus.Length; i++)
        {
            // Ties keep the lower index, because only a strictly smaller distance replaces
            // nearest.
            if (Vector3.Distance(check.transform.position, imgBonus[i].transform.position) < Vector3.Distance(check.transform.position, imgBonus[nearest].transform.position))
            {
                nearest = i;
            }
        }
        StartCoroutine(AwardAnimation(imgBonus[nearest].rectTransform, nearest));
    }

    IEnumerator StartBounsRotate()
    {
        float t = 0f;
        float speed = UnityEngine.Random.Range(400, 600);
        float speed2 = 0;
        int time = UnityEngine.Random.Range(7, 11);

        while (t <= time)
        {
            yield return 1f;
            t += Time.deltaTime;

            speed2 = ac.Evaluate(t / time) * speed;
            imgBonus[0].transform.parent.transform.Rotate(Vector3.forward, speed2 * Time.deltaTime);
        }
        CheckAngle();
    }
    void CheckAngle()
    {
        int nearest = 0;
        for (int i = 0; i < imgBonus.Length; i++)
        {
            if (Vector3.Angle(check.transform.up, imgBonus[i].transform.position - check.transform.position) < Vector3.Angle(check.transform.up, imgBonus[nearest].transform.position - check.transform.position))
            {
                nearest = i;
            }
        }
        StartCoroutine(AwardAnimation(imgBonus[nearest].rectTransform, nearest));
    }

    IEnumerator AwardAnimation(RectTransform rct, int id)
    {
        Transform oldParent = rct.transform.parent;
        // Reparenting under check and moving to the last sibling draws the picked image above the
        // others while it animates.
        rct.transform.parent = check.transform;
        rct.SetAsLastSibling();
        Vector3 pos1 = rct.position;
        Vector3 pos2 = check.transform.position;
        Vector3 s = Vector3.one;
        float t = 0;
        while (t <= 2f)
        {
            yield return 1f;
            t += Time.deltaTime;
            // Position reaches the marker within the first half second, while scale follows ac2,
            // doubled, over the full two seconds.
            if (t < 0.5f) rct.position = Vector3.Lerp(pos1, pos2, t * 2);
            s.x = ac2.Evaluate(t / 2) * 2;
            s.y = ac2.Evaluate(t / 2) * 2;
            rct.localScale = s;
        }
        t = 0;
        yield return 1.5f;
        while (t <= 0.5f)
        {
            yield return 1f;
            t += Time.deltaTime;
            rct.position = Vector3.Lerp(pos2, pos1, t * 2);
            // Lerp clamps its factor, so t*2 past 1 on the final frame still lands exactly on the
            // start position and unit scale.
            rct.localScale = Vector3.Lerp(rct.localScale, Vector3.one, t * 2);
        }
        isStart = false;
        rct.transform.parent = oldParent;
        btnBack.interactable = true;
        btnStart.interactable = true;

        GetAward(id);
    }

    void GetAward(int awardId)
    {
        // Maps the picked image index to a reward; any index above 6 grants nothing, but the
        // labels are still refreshed.
        switch (awardId)
        {
            case 0:
                PlayerManager.Instance.AddCoins(500);
                break;
            case 1:
                PlayerManager.Instance.AddCoins(100);
                break;
            case 2:
                PlayerManager.Instance.AddTickets(1);
                break;
            case 3:
                PlayerManager.Instance.AddCoins(5000);
                break;
            case 4:
                PlayerManager.Instance.AddCoins(1000);
                break;
            case 5:
                PlayerManager.Instance.AddTickets(2);
                break;
            case 6:
                PlayerManager.Instance.AddCoins(500);
                break;
            default:
                break;
        }

        PanelBase<CarsView>.Instance.UpdateTickets();
        PanelBase<CarsView>.Instance.UpdateCoins();

    }
}
