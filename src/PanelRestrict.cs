/*
 * Caches its own Animator on start and holds a LevelUIManager reference.
 */
using UnityEngine;

public class PanelRestrict : MonoBehaviour {

    Animator anim;
    public LevelUIManager uiManager;
    // Use this for initialization
    void Start () {
        anim = GetComponent<Animator>();
    }

    public void PanelRestrictOff()
    {
    }
}
