/*
 * Moves a boss sideways at 0.2 units per second, leftward if the object is named "BossL" and
 * rightward otherwise, reversing every 3 s.
 */
using UnityEngine;
using System.Collections;

public class EnemyAi4a : MonoBehaviour
{
    private IEnumerator Start()
    {
        EnemyMotorM theMotor = GetComponent<EnemyMotorM>();
        float theSpeedH = gameObject.name == "BossL" ? -0.2f : 0.2f;
        yield return null;
        theMotor.SetSpeedH(theSpeedH);

        while (true)
        {
            yield return new WaitForSeconds(3f);
            theSpeedH = -theSpeedH;
            theMotor.SetSpeedH(theSpeedH);
        }
    }
}
