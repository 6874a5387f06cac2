/*
 * Keeps a five-life counter that refills one life per interval of 2 minutes 1 second, storing the
 * lives left and the time of the first loss from full in PlayerPrefs. Every frame, Update derives
 * regained lives and a countdown from that timestamp and writes them to the UI texts, using the
 * second pair only when isGame is set.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LifeManagerScript : MonoBehaviour
{
    public bool isGame;

    private const int MAX_LIVES = 5;
    /// <summary>
    /// 0 hours, 2 minutes and 1 second, which is 121 seconds per regained life.
    /// </summary>
    private static System.TimeSpan newLifeInterval = new System.TimeSpan(0, 2, 1);
    private System.DateTime lostLifeTimeStamp;
    private int amountOfIntervalsPassed;
    public Text livesText;
    public Text lifeTime;
    public Text livesText2;
    public Text lifeTime2;

    public  int livesLeft = MAX_LIVES;

    void Start()
    {
        string temp = PlayerPrefs.GetString("LOST_LIFE_TIME", "0");

        lostLifeTimeStamp = System.DateTime.FromBinary(System.Convert.ToInt64(temp));
        // GetInt returns 0 when the key has never been saved.
        livesLeft = PlayerPrefs.GetInt("LIVES_LEFT");
    }

    void Update()
    {
        livesText.text = livesLeft.ToString();
        lifeTime.text = string.Empty;

        if (livesLeft < MAX_LIVES)
        {
            TimeSpan timeDiff = System.DateTime.Now - lostLifeTimeStamp;

            try
            {
                // Counts whole intervals since the timestamp; for example, 250 seconds gives
                // floor(250 / 121) = 2.
                double amountOfIntervalsPassedAsDecimal = System.Math.Floor(timeDiff.TotalSeconds / newLifeInterval.TotalSeconds);
                amountOfIntervalsPassed = System.Convert.ToInt32(amountOfIntervalsPassedAsDecimal);
            }
            catch (System.OverflowException)
            {
                // If the interval count does not fit an int, the wait counts as long enough to
                // refill every life.
                livesLeft = MAX_LIVES;
            }

            // Once enough intervals have passed to reach the cap, the stored count becomes full,
            // and the countdown branch stops running from the next frame.
            if ((amountOfIntervalsPassed + livesLeft) >= MAX_LIVES)
            {
                livesLeft = MAX_LIVES;
            }

            long valticks = (timeDiff.Ticks);
            long intervalTotick = (newLifeInterval.Ticks);

            long data;
            // The remainder gives the time to the next life: with 250 seconds elapsed, 250 mod 121
            // = 8, leaving 113 seconds, shown as 01:53.
            long one = System.Math.DivRem(valticks, intervalTotick, out data);

            long myremTIcks= intervalTotick-data;
            TimeSpan myLeftMinutes = System.TimeSpan.FromTicks(myremTIcks); 

            lifeTime.gameObject.SetActive(true);
            lifeTime.text = string.Format("{0:00}:{1:00}",myLeftMinutes.Minutes,myLeftMinutes.Seconds);

            livesText.text = getAmountOfLives().ToString() + " / " + MAX_LIVES;
            if (isGame == true)
            {
                lifeTime2.gameObject.SetActive(true);
                lifeTime2.text = string.Format("{0:00}:{1:00}", myLeftMinutes.Minutes, myLeftMinutes.Seconds);
                livesText2.text = getAmountOfLives().ToString() + " / " + MAX_LIVES;
            }
        }
        else
        {
            livesText.text = getAmountOfLives().ToString() + " / " + MAX_LIVES;
            lifeTime.gameObject.SetActive(false);

            if (isGame == true)
            {
                livesText2.text = getAmountOfLives().ToString() + " / " + MAX_LIVES;
                lifeTime2.gameObject.SetActive(false);
            }
        }
    }

	[ContextMenu("Lose Life")]
	public void lostLife()
	{
		if (getAmountOfLives() > 0)
		{
            // The post-decrement compares the old value, so the timestamp is taken only when
            // dropping from 5 to 4; later losses keep counting from that first moment.
            if (livesLeft-- == MAX_LIVES)
            {
                lostLifeTimeStamp = System.DateTime.Now;
                PlayerPrefs.SetString("LOST_LIFE_TIME", lostLifeTimeStamp.ToBinary().ToString());
            }
		    
            PlayerPrefs.SetInt("LIVES_LEFT", livesLeft);
		}
	}

    /// <summary>
    /// Returns the stored lives plus regained intervals, capped at 5.
    /// </summary>
    public int getAmountOfLives()
    {
        return Mathf.Min(livesLeft + amountOfIntervalsPassed, MAX_LIVES);
    }
    /// <summary>
    /// Adds lives, caps the total at 5 and saves the result.
    /// </summary>
    public void GiveLives(int lifeCount) {
        livesLeft += lifeCount;
        if (livesLeft > MAX_LIVES) {
            livesLeft = MAX_LIVES;
        }
        PlayerPrefs.SetInt("LIVES_LEFT", livesLeft);

    }

}
