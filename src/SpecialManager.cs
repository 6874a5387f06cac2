/*
 * Sells upgrades for two timed power-ups, magnet and shield, each with a saved level from 0 to 4.
 * For each one, the TimerVal array gives the coin price of the next level and the CoinValues array
 * gives durations in seconds; both are indexed by the level stored under "MagnetNum" or
 * "ShieldNum". Start shows the current durations and calls UpdateSpecialValue, which shows the
 * next offer or a max-reached label. Each click handler charges coins, saves the new level and
 * duration, then calls armorManager.GetIAPValues.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpecialManager : MonoBehaviour {
    
    public int[] magnetCoinValues, shieldCoinValues;
    public Text textMagnetVal, textShieldVal;
    public Text incMagnetVal, incShieldVal;
    public int[] magnetTimerVal, shieldTimerVal;
    public GameObject buttonMagnet, buttonShield;
    public ArmorSceneManager armorManager;
    public Text maxReachedMagnet, maxReachedShield;
    public Text currentMaxTimerVal, currentMaxShieldVal;    
    public Text hideMagentText, hideShieldText;

    // Use this for initialization
    void Start () {
        // Durations default to 5 seconds before any upgrade has been bought.
        currentMaxTimerVal.text = PlayerPrefs.GetFloat("MagnetTimer", 5f).ToString() + " seconds";
        currentMaxShieldVal.text = PlayerPrefs.GetFloat("ShieldTimer", 5f).ToString() + " seconds";
        maxReachedMagnet.gameObject.SetActive(false);
        maxReachedShield.gameObject.SetActive(false);
        UpdateSpecialValue();
    }

    /// <summary>
    /// At level 4 the buy button and offer texts are hidden and the max label is shown; below that
    /// level, both arrays need an entry at the current level.
    /// </summary>
    void UpdateSpecialValue()
    {
        int shieldNum = PlayerPrefs.GetInt("ShieldNum");
        if (shieldNum == 4)
        {
            buttonShield.gameObject.SetActive(false);
            hideShieldText.gameObject.SetActive(false);
            textShieldVal.gameObject.SetActive(false);
            maxReachedShield.gameObject.SetActive(true);
        }
        else
        {
            textShieldVal.text = shieldCoinValues[PlayerPrefs.GetInt("ShieldNum", 0)].ToString() + " seconds";
            incShieldVal.text = shieldTimerVal[PlayerPrefs.GetInt("ShieldNum", 0)].ToString();
        }
        int magnetNum = PlayerPrefs.GetInt("MagnetNum");
        if (magnetNum == 4)
        {
            buttonMagnet.gameObject.SetActive(false);
            hideMagentText.gameObject.SetActive(false);
            textMagnetVal.gameObject.SetActive(false);
            maxReachedMagnet.gameObject.SetActive(true);
        }
        else
        {
            textMagnetVal.text = magnetCoinValues[PlayerPrefs.GetInt("MagnetNum", 0)].ToString() + " seconds";
            incMagnetVal.text = magnetTimerVal[PlayerPrefs.GetInt("MagnetNum", 0)].ToString();
        }
    }

    /// <summary>
    /// Charges magnetTimerVal at the current level if TotalCoins covers it, then advances the
    /// level. Below level 4, the shown offer moves to the next level and the saved duration becomes
    /// the entry for the level just bought: buying from level 0 saves magnetCoinValues[0] and
    /// offers magnetCoinValues[1] at price magnetTimerVal[1]. Reaching level 4 saves the last
    /// magnetCoinValues entry and hides the buy controls. Without enough coins, nothing changes.
    /// </summary>
    public void OnClickMagnet()
    {
        armorManager.soundManager.PlayButtonSound();
        int totalCoins = PlayerPrefs.GetInt("TotalCoins");
        int cnt = PlayerPrefs.GetInt("MagnetNum");
        int magnetVal = PlayerPrefs.GetInt("MagnetVal");

        if (totalCoins >= magnetTimerVal[cnt])
        {
            totalCoins = totalCoins - magnetTimerVal[cnt];
            if (cnt < magnetTimerVal.Length)
            {
                cnt++;
                magnetVal++;
                if (cnt == 4)
                {
                    hideMagentText.gameObject.SetActive(false);
                    textMagnetVal.gameObject.SetActive(false);
                    buttonMagnet.gameObject.SetActive(false);
                    maxReachedMagnet.gameObject.SetActive(true);
                    PlayerPrefs.SetInt("MagnetNum", cnt);
                    PlayerPrefs.SetInt("TotalCoins", totalCoins);
                    PlayerPrefs.SetFloat("MagnetTimer", magnetCoinValues[magnetCoinValues.Length - 1]);
                    currentMaxTimerVal.text = PlayerPrefs.GetFloat("MagnetTimer", 5f).ToString() + " seconds";
                    armorManager.GetIAPValues();
                }
                else
                {
                    incMagnetVal.text = magnetTimerVal[cnt].ToString();
                    textMagnetVal.text = magnetCoinValues[cnt].ToString() + " seconds";
                    // "MagnetVal" receives the next level's price.
                    PlayerPrefs.SetInt("MagnetVal", magnetTimerVal[cnt]);
                    PlayerPrefs.SetInt("MagnetNum", cnt);
                    PlayerPrefs.SetInt("TotalCoins", totalCoins);
                    PlayerPrefs.SetFloat("MagnetTimer", magnetCoinValues[cnt - 1]);
                    currentMaxTimerVal.text = PlayerPrefs.GetFloat("MagnetTimer", 5f).ToString() + " seconds";
                    armorManager.GetIAPValues();
                }
            }
        }
    }

    /// <summary>
    /// Follows the same steps as OnClickMagnet using the shield data: price from shieldTimerVal,
    /// duration from shieldCoinValues, level under "ShieldNum" and duration under "ShieldTimer".
    /// </summary>
    public void OnClickShield()
    {
        armorManager.soundManager.PlayButtonSound();
        int totalCoins = PlayerPrefs.GetInt("TotalCoins");
        int cnt = PlayerPrefs.GetInt("ShieldNum");
        int shieldVal = PlayerPrefs.GetInt("ShieldVal");

        if (totalCoins >= shieldTimerVal[cnt])
        {
            totalCoins = totalCoins - shieldTimerVal[cnt];
            if (cnt < shieldTimerVal.Length)
            {
                cnt++;
                shieldVal++;
                if (cnt == 4)
                {
                    hideShieldText.gameObject.SetActive(false);
                    textShieldVal.gameObject.SetActive(false);
                    buttonShield.gameObject.SetActive(false);
                    maxReachedShield.gameObject.SetActive(true);
                    PlayerPrefs.SetInt("ShieldNum", cnt);
                    PlayerPrefs.SetInt("TotalCoins", totalCoins);
                    PlayerPrefs.SetFloat("ShieldTimer", shieldCoinValues[shieldCoinValues.Length - 1]);
                    currentMaxShieldVal.text = PlayerPrefs.GetFloat("ShieldTimer", 5f).ToString() + " seconds";
                    print(PlayerPrefs.GetFloat("ShieldTimer"));
                    armorManager.GetIAPValues();
                }
                else
                {
                    incShieldVal.text = shieldTimerVal[cnt].ToString();
                    textShieldVal.text = shieldCoinValues[cnt].ToString() + " seconds";                    
                    // "ShieldVal" receives the next level's price.
                    PlayerPrefs.SetInt("ShieldVal", shieldTimerVal[cnt]);
                    PlayerPrefs.SetInt("ShieldNum", cnt);
                    PlayerPrefs.SetInt("TotalCoins", totalCoins);
                    PlayerPrefs.SetFloat("ShieldTimer", shieldCoinValues[cnt - 1]);
                    currentMaxShieldVal.text = PlayerPrefs.GetFloat("ShieldTimer", 5f).ToString() + " seconds";
                    armorManager.GetIAPValues();
                }
            }
        }
    }
}
