/*
 * Flags that ChaseVillain reads on entering this trigger to choose one movement.
 */
using UnityEngine;

public class ChaseVillainMoveControlTrigger : MonoBehaviour
{
    public bool Jump,moveLeft,moveRight,moveLeftToCenter,moveRightToCenter;
}
