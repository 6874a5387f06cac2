/*
 * Runs a daily reward with a 24-hour cooldown. The cooldown is kept in PlayerPrefs as
 * "HourRewards" (0 means the reward is ready, 1 means it was claimed) and "RewardHour" (the
 * deadline, stored as a DateTime.ToBinary number in a string). Awake loads the flag and
 * SetHourlyReward chooses between the ready view and the locked view. While countTimer is set,
 * Update recomputes the remaining time every frame and switches back to the ready view once it
 * runs out. ClaimReward stores a new deadline, schedules a matching notification and shows the
 * claim panel. The class also opens an external page and a support mail link.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardSetup : MonoBehaviour
{
    public Text RewardInfo;
    public Text HourInfo;
    public Text endHourInfo;
    public Text[] RewDays;
    private int n;
    private int hourRewards;
    public int hours;
    private bool canClaim;
    private bool countTimer;

    public System.DateTime LastDate, CurDate, RewardTime;

    public Image gemImageOpen, gemImageClose;
    public Button rewardButton;

    public GameObject panelClaimReward;
    public GameObject[] streakImgs;
    public GameObject nextRewardText;

    void Awake()
    {          
        // A fresh install has no key, so it reads 0 and the reward starts out ready.
        hourRewards = PlayerPrefs.GetInt("HourRewards", 0);
        SetHourlyReward();       
    }

    private void Update()
    {
        RewardTimeToUI();
    }

    void SetHourlyReward()
    {
        Debug.Log(PlayerPrefs.GetInt("HourRewards").ToString());
        // Ready view: open gem, clickable button, "Collect Reward" label and empty short label.
        // canClaim is true.
        if(hourRewards == 0)
        {
            HourInfo.text = "Collect Reward";
            nextRewardText.SetActive(false);
            streakImgs[0].SetActive(false);
            streakImgs[1].SetActive(false);
            rewardButton.GetComponent<Button>().interactable = true;

            gemImageOpen.gameObject.SetActive(true);
            gemImageClose.gameObject.SetActive(false);
            endHourInfo.text = string.Empty;

            PlayerPrefs.GetString("RewardHour", string.Empty);
            PlayerPrefs.SetInt("HourRewards", 0);
            canClaim = true;
        } else if(hourRewards != 0)
        {
            System.DateTime currDateTime = System.DateTime.Now.ToLocalTime();
            // When the flag is nonzero, "RewardHour" must hold a number written by ClaimReward. An
            // empty or non-numeric string makes Convert.ToInt64 throw here.
            long temp = System.Convert.ToInt64(PlayerPrefs.GetString("RewardHour"));
            RewardTime = System.DateTime.FromBinary(temp);
            // timeLeft is positive while the deadline is still ahead. For example, 3 h 10 m before
            // it, Hours is 3 and Minutes is 10.
            System.TimeSpan timeLeft = RewardTime.Subtract(currDateTime);
            Debug.Log(timeLeft.Hours + ":" + timeLeft.Minutes + ":" + timeLeft.Seconds);
            if (timeLeft.Hours <= -24 && timeLeft.Minutes <= 0 && timeLeft.Seconds <= 0)
            {
                PlayerPrefs.SetInt("HourRewards", 0);
                hourRewards = 0;
            }  
            
            // The deadline counts as reached when the Hours, Minutes and Seconds parts are all
            // zero or negative. In that case the ready view is shown and the flag is reset to 0.
            if(timeLeft.Hours <= 0 && timeLeft.Minutes <= 0 && timeLeft.Seconds <= 0)
            {
                HourInfo.text = "Collect Reward";
                nextRewardText.SetActive(false);
                streakImgs[0].SetActive(false);
                streakImgs[1].SetActive(false);
                rewardButton.GetComponent<Button>().interactable = true;

                gemImageOpen.gameObject.SetActive(true);
                gemImageClose.gameObject.SetActive(false);
                endHourInfo.text = string.Empty;

                PlayerPrefs.SetInt("HourRewards", 0);
                canClaim = true;
            } else
            {
                // If the deadline is still ahead, the locked view is shown and countTimer hands
                // the countdown to RewardTimeToUI on each frame.
                countTimer = true;
                gemImageOpen.gameObject.SetActive(false);
                gemImageClose.gameObject.SetActive(true);
                rewardButton.GetComponent<Button>().interactable = false;
            }
        }    
    }
    void RewardTimeToUI()
    {
        // This does nothing until countTimer is set, either by SetHourlyReward, ClaimReward or
        // GiveReward. It clears countTimer again once the deadline passes.
        if (countTimer)
        {
            System.DateTime currDateTime = System.DateTime.Now.ToLocalTime();
            long temp = System.Convert.ToInt64(PlayerPrefs.GetString("RewardHour"));
            RewardTime = System.DateTime.FromBinary(temp);
            System.TimeSpan timeLeft = RewardTime.Subtract(currDateTime);
            if (timeLeft.Hours <= 0 && timeLeft.Minutes <= 0 && timeLeft.Seconds <= 0)
            {
                HourInfo.text = "Collect Reward";
                nextRewardText.SetActive(false);
                streakImgs[0].SetActive(false);
                streakImgs[1].SetActive(false);
                rewardButton.GetComponent<Button>().interactable = true;
                endHourInfo.text = string.Empty;

                canClaim = true;
                countTimer = false;
                PlayerPrefs.SetInt("HourRewards", 0);
                gemImageOpen.gameObject.SetActive(true);
                gemImageClose.gameObject.SetActive(false);
            }
            else
            {
                // The largest nonzero unit chooses the format. For 2 h 5 m 9 s, HourInfo reads "2
                // h : 5 m : 9 s" and endHourInfo reads "2 h". For 0 h 0 m 40 s, both read "40 s".
                if (timeLeft.Hours > 0)
                {
                    HourInfo.text = timeLeft.Hours + " h : " + timeLeft.Minutes + " m : " + timeLeft.Seconds + " s";
                    endHourInfo.text = timeLeft.Hours + " h";
                }
                else if (timeLeft.Minutes > 0)
                {
                    HourInfo.text = timeLeft.Minutes + " m : " + timeLeft.Seconds + " s";
                    endHourInfo.text = timeLeft.Minutes + " m";
                } else
                {
                    HourInfo.text = timeLeft.Seconds + " s";
                    endHourInfo.text = timeLeft.Seconds + " s";
                }
                canClaim = false;
            }
        }   
    }

    public void ClaimReward()
    {
        // The label text acts as the ready check. Taps do nothing unless HourInfo shows exactly
        // "Collect Reward".
        if(HourInfo.text == "Collect Reward")
        {
            nextRewardText.SetActive(true);
            hourRewards = 0;
            countTimer = true;
            if (hourRewards == 0 && canClaim)
            {
                // The deadline is 24 h from now, saved as its binary form in a string.
                // SetHourlyReward and RewardTimeToUI rebuild it with FromBinary.
                RewardTime = System.DateTime.Now.AddHours(24);
                PlayerPrefs.SetString("RewardHour", RewardTime.ToBinary().ToString());
                gemImageOpen.gameObject.SetActive(false);
                gemImageClose.gameObject.SetActive(true);

                PlayerPrefs.SetInt("HourRewards", 1);
                rewardButton.GetComponent<Button>().interactable = false;

                // Notification id 1 fires after 86400 s, which is 24 h and matches the stored
                // deadline.
                LocalNotification.SendNotification(1, 86400, "Collect your reward now!", "It's time to get your revenge, Are you ready to run?", new Color32(0xff, 0x44, 0x44, 255), true, true, true, string.Empty, LocalNotification.NotificationExecuteMode.ExactAndAllowWhileIdle);

                GiveReward();
            }
        }
    }

    void GiveReward()
    {
        // This only changes state and opens the claim panel. No gems or other items are added
        // here.
        canClaim = false;
        countTimer = true;
        panelClaimReward.SetActive(true);
    }

    public void FB() {
        Application.OpenURL("https://social.example/studiogames/");
    }

    public void OpenSupport()
    {
        const string email = "support@studio.example";
        const string subject = ("Anya%20Revenge%20Run");
        const string body = ("ver%201.1.111");
        // The subject and body constants are already percent-encoded (%20 for spaces), so they are
        // joined straight into the mailto query.
        Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
    }
}
