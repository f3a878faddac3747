/*
 * Moves an enemy each frame by a speed vector in units per second. By default it falls 0.18 along
 * its local y, plus any sideways speed from SetSpeedH. The sideways speed reverses when the enemy
 * is more than 3.9 from x = 0 and still moving outward.
 */
using UnityEngine;

public class EnemyMotorM : MonoBehaviour
{
    private Transform itsTransform;
    private Vector3 itsSpeed = new Vector3(0f, -0.18f, 0f);
    private bool itsActiveFlag = true;
    private bool itsMoveHzFlag;

    private void Awake()
    {
        itsTransform = transform;
    }

    private void Update()
    {
        if (itsActiveFlag)
        {
            itsTransform.Translate(itsSpeed * Time.deltaTime);
            if (itsMoveHzFlag)
            {
                float thePositionX = itsTransform.position.x;
                // Because the product test requires outward motion, an enemy that has just turned
                // back is not flipped again while still beyond 3.9.
                if(3.9f < Mathf.Abs(thePositionX) && 0f < itsSpeed.x * thePositionX)
                {
                    itsSpeed.x = -itsSpeed.x;
                }
            }
        }
    }

    public void SetSpeedH(float theValue)
    {
        // Clamped to between -2 and 2; a zero value turns off the edge check, since nothing moves
        // sideways.
        itsSpeed.x = Mathf.Clamp(theValue, -2f, 2f);
        itsMoveHzFlag = theValue != 0f;
    }
}
