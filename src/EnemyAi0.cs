/*
 * Moves the enemy sideways toward x = 0 at 0.03 to 0.04 units per second, with the sign opposite
 * to its spawn x. The speed reverses every 1.618 s for as long as the object lives.
 */
using UnityEngine;
using System.Collections;

public class EnemyAi0 : MonoBehaviour
{
    private IEnumerator Start()
    {
        EnemyMotorM theMotor = GetComponent<EnemyMotorM>();
        float theSpeedH = Mathf.Sign(transform.position.x) * Random.Range(-0.04f, -0.03f);
        yield return null;
        theMotor.SetSpeedH(theSpeedH);

        while (true)
        {
            yield return new WaitForSeconds(1.618f);
            theSpeedH = -theSpeedH;
            theMotor.SetSpeedH(theSpeedH);
        }
    }
}
