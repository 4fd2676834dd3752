/*
 * Daily sign-in panel with one slot per Geteds entry. Init loads the claim count and last claim
 * time from PlayerPrefs, wires the buttons and hides the panel. ShowSign marks claimed slots and,
 * while slots remain, starts UpdateTime. UpdateTime checks each second and shows the next slot's
 * button once a full day has passed since the last claim. A claim grants the reward for the
 * current count, saves the count and time, and closes the panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Sign : MonoBehaviour
{
    int signNum;
    DateTime lastSign;

    public Button btnClose;
    public Button[] btnSigns;
    public Image[] Geteds;

    string SIGNNUM = "SIGNNUM";
    string Year = "Year_STR";
    string Month = "Month_STR";
    string Day = "Day_STR";
    string Hour = "Hour_STR";
    string Minute = "Minute_STR";
    string Second = "Second_STR";

    public void Init()
    {
        // Missing keys fall back to a fixed past timestamp, so a first-time player can claim at
        // once.
        lastSign = new DateTime(
            PlayerPrefs.GetInt(Year, 2017),
            PlayerPrefs.GetInt(Month, 12),
            PlayerPrefs.GetInt(Day, 2),
            PlayerPrefs.GetInt(Hour, 10),
            PlayerPrefs.GetInt(Minute, 30),
            PlayerPrefs.GetInt(Second, 5));
        signNum = PlayerPrefs.GetInt(SIGNNUM, 0);
        btnClose.onClick.AddListener(OnBtnCloseClick);
        gameObject.SetActive(false);
        foreach (Button item in btnSigns)
        {
            item.onClick.AddListener(OnBtnSignClick);
        }
    }
    private void OnBtnSignClick()
    {
        GetArardAndUplastSign();
    }
    private void OnBtnCloseClick()
    {
        // String-based StopCoroutine only stops coroutines started by name, which is why
        // UpdateTime is started with the string overload.
        StopCoroutine("UpdateTime");
        gameObject.SetActive(false);
    }
    public void ShowSign()
    {
        gameObject.SetActive(true);
        StopCoroutine("UpdateTime");
        // btnSigns needs at least as many entries as Geteds; every sign button starts hidden here.
        for (int i = 0; i < Geteds.Length; i++)
        {
            btnSigns[i].gameObject.SetActive(false);
            if (i < signNum)
            {
                Geteds[i].gameObject.SetActive(true);
            }
            else Geteds[i].gameObject.SetActive(false);
        }
        if (signNum < Geteds.Length) StartCoroutine("UpdateTime");
    }
    IEnumerator UpdateTime()
    {
        while (true)
        {
            TimeSpan ts = DateTime.Now - lastSign;
            // Days counts whole 24-hour spans, not calendar days: a claim at 23:00 unlocks the
            // next one at 23:00 the following day.
            if (ts.Days >= 1)
            {
                btnSigns[signNum].gameObject.SetActive(true);
                yield break;
            }
            yield return new WaitForSeconds(1.0f);
        }
    }
    void GetArardAndUplastSign()
    {
        // All sign buttons share this handler, so the reward depends only on signNum; counts above
        // 6 grant nothing but still advance.
        switch (signNum)
        {
            case 0:
                PlayerManager.Instance.AddTickets(1);
                MessageWindow.Instance.ShowMessage("Get 1 diamond");
                break;
            case 1:
                PlayerManager.Instance.AddTickets(2);
                PlayerManager.Instance.AddCoins(2000);
                MessageWindow.Instance.ShowMessage("Get 2000 coins And 2 diamond");
                break;
            case 2:
                PlayerManager.Instance.AddTickets(3);
                PlayerManager.Instance.AddCoins(5000);
                MessageWindow.Instance.ShowMessage("Get 5000 coins And 3 diamond");
                break;
            case 3:
                PlayerManager.Instance.AddTickets(4);
                PlayerManager.Instance.AddCoins(7000);
                MessageWindow.Instance.ShowMessage("Get 7000 coins And 4 diamond");
                break;
            case 4:
                PlayerManager.Instance.AddTickets(5);
                PlayerManager.Instance.AddCoins(10000);
                MessageWindow.Instance.ShowMessage("Get 10000 coins And 5 diamond");
                break;
            case 5:
                PlayerManager.Instance.AddTickets(6);
                PlayerManager.Instance.AddCoins(12000);
                MessageWindow.Instance.ShowMessage("Get 12000 coins And 6 diamond");
                break;
            case 6:
                PlayerManager.Instance.AddTickets(7);
                PlayerManager.Instance.AddCoins(15000);
                MessageWindow.Instance.ShowMessage("Get 15000 coins And 7 diamond");
                break;
            default:
                break;
        }
        PanelBase<CarsView>.Instance.txtPlayerCoins.text = PlayerManager.Instance.Coins.ToString();
        PanelBase<CarsView>.Instance.txtPlayerTickets.text = PlayerManager.Instance.Tickets.ToString();
        // The saved fields stop at seconds, so the reloaded time drops any fraction of a second.
        lastSign = DateTime.Now;
        signNum++;
        PlayerPrefs.SetInt(SIGNNUM, signNum);
        PlayerPrefs.SetInt(Year, lastSign.Year);
        PlayerPrefs.SetInt(Month, lastSign.Month);
        PlayerPrefs.SetInt(Day, lastSign.Day);
        PlayerPrefs.SetInt(Hour, lastSign.Hour);
        PlayerPrefs.SetInt(Minute, lastSign.Minute);
        PlayerPrefs.SetInt(Second, lastSign.Second);
        // ShowSign refreshes the slots and restarts UpdateTime, which the next lines stop again
        // before hiding the panel.
        ShowSign();
        StopCoroutine("UpdateTime");
        gameObject.SetActive(false);
    }
}
