/*
 * Grants a random gem reward as soon as the object starts, and later plays the panel's closing
 * sequence. Start builds the candidate amounts and calls RandomGem, which saves the new total at
 * once, so collecting only animates the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class RewardGemScript : MonoBehaviour
{
    public Text gemRewardText;
    public GameObject textCollectReward1;
    public GameObject[] gems;
    public GameObject panelRerward;
    public GameObject rewaradButton;
    public GameObject collectReward1;
    [Range(10, 50)] public int minGemVal;
    [Range(100, 200)] public int maxGemVal;
    List<int> randGemsVal = new List<int>();

    // Start is called before the first frame update
    void Start()
    {
        // Amounts step by 10 up to and including the maximum; with 10 and 100 that gives ten
        // values, 10, 20 up to 100.
        for (int i = minGemVal; i <= maxGemVal; i += 10)
        {
            randGemsVal.Add(i);
        }
       
        RandomGem();
    }

   public void DelayCloseRewardpanel()
    {
        // Invoke finds the method by its name string, so renaming CollectRewardGems breaks this
        // three-second delay.
        Invoke("CollectRewardGems", 3f);
    }
   void RandomGem()
    {
        //to get random gems
        int val = randGemsVal[Random.Range(0, randGemsVal.Count)];
        gemRewardText.text = val + "";
        //update total Gems
        int gems = PlayerPrefs.GetInt("TotalGems",50);
        gems += val;
        print("getTotGems = " + gems);
        
        if (PlayerPrefs.GetInt("BfrGems") == 0)
        {
            PlayerPrefs.SetInt("BfrGems", 2);
        }
        PlayerPrefs.SetInt("TotalGems", gems);
        
    }
    IEnumerator DelayOffGems()
    {
        // Gems vanish one at a time, 0.2 seconds apart, before the panel's Close animation is
        // triggered.
        for (int i = 0; i < gems.Length; i++)
        {
            yield return new WaitForSeconds(0.2f);
            gems[i].gameObject.SetActive(false);
        }
        yield return new WaitForSeconds(0.1f);
        panelRerward.GetComponent<Animator>().SetTrigger("Close");
        yield return new WaitForSeconds(0.5f);
        rewaradButton.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        panelRerward.SetActive(false);
        collectReward1.SetActive(true);
        this.gameObject.SetActive(false);
        // Gems are turned back on so the panel shows them again the next time it opens.
        for (int i = 0; i <gems.Length; i++)
        {
            gems[i].gameObject.SetActive(true);
        }
        textCollectReward1.SetActive(true);
    }
    public void CollectRewardGems()
    {
        StartCoroutine(DelayOffGems());
    }
}
