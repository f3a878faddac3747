/*
 * Moves the enemy sideways toward x = 0 at 0.18 to 0.2 units per second, with the sign opposite to
 * its spawn x. The speed reverses every 3.236 s for as long as the object lives.
 */
using UnityEngine;
using System.Collections;

public class EnemyAi1 : MonoBehaviour
{
    private IEnumerator Start()
    {
        EnemyMotorM theMotor = GetComponent<EnemyMotorM>();
        float theSpeedH = Mathf.Sign(transform.position.x) * Random.Range(-0.2f, -0.18f);
        yield return null;
        theMotor.SetSpeedH(theSpeedH);

        while (true)
        {
            yield return new WaitForSeconds(3.236f);
            theSpeedH = -theSpeedH;
            theMotor.SetSpeedH(theSpeedH);
        }
    }
}
