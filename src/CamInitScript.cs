/*
 * Sets up a scene camera and its weather effect on start. The level end's subChapter turns on
 * flame dust below 25 and snow from 25 up, and isNewAngle chooses one of two stored poses.
 */
using UnityEngine;

public class CamInitScript : MonoBehaviour {

    public EndScene myLevelEnd;
    public Vector3 Pos1;
    public Vector3 Pos2;
    public Vector3 Rot1;
    public Vector3 Rot2;
    public GameObject Snow;
    public GameObject FlameDust;
    public bool isNewAngle;
    public Texture jailTexture, snowTexture;
    public Material displayBG;
    public bool isPrisonVillan;

    void Start()
    {
        myLevelEnd = GameObject.Find("LevelEnd").GetComponent<EndScene>();
        // The two branches cover every integer, so exactly one of the two effects stays active.
        if (myLevelEnd.subChapter < 25)
        {
            FlameDust.SetActive(true);
            Snow.SetActive(false);
        }
        else if (myLevelEnd.subChapter > 24)
        {
            FlameDust.SetActive(false);
            Snow.SetActive(true);
        }        

        if (isNewAngle)
        {
            transform.position = Pos1;
            transform.eulerAngles = Rot1;
            // Translate uses local space by default, so after the pose is set this moves the
            // camera 8 units back along its own view direction.
            if (isPrisonVillan)
                transform.Translate(0.0f, 0.0f, -8);
        }
        else
        {
            transform.position = Pos2;
            transform.eulerAngles = Rot2;
        }
    }

    /// <summary>
    /// Applies the stored pose from the editor's context menu; unlike Start, it skips the prison
    /// offset.
    /// </summary>
    [ContextMenu("Set Camera")]
    public void CamSet()
    {
        if (isNewAngle)
        {
            transform.position = Pos1;
            transform.eulerAngles = Rot1;
        }
        else
        {
            transform.position = Pos2;
            transform.eulerAngles = Rot2;
        }
    }
}
