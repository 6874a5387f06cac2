/*
 * Holds inspector-set integer arrays GemsVal and LivesVal, with no behaviour.
 */
using UnityEngine;

public class PrizeManager : MonoBehaviour {

    public int[] GemsVal;
    public int[] LivesVal;
}
