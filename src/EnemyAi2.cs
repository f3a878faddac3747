/*
 * After one frame, sets a single sideways speed of 0.08 to 0.1 units per second, left or right
 * with even odds; this script never changes it again.
 */
using UnityEngine;
using System.Collections;

public class EnemyAi2 : MonoBehaviour
{
    private IEnumerator Start()
    {
        EnemyMotorM theMotor = GetComponent<EnemyMotorM>();
        float theSpeedH = Mathf.Sign(Random.Range(-1f, 1f)) * Random.Range(0.08f, 0.1f);
        yield return null;
        theMotor.SetSpeedH(theSpeedH);
    }
}
