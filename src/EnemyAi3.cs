/*
 * Steers the enemy sideways relative to the object tagged "Player". It starts toward the target at
 * a random base speed. Every 1.618 s it reverses, moving at double speed when the new direction
 * heads toward the target and at base speed when it heads away.
 */
using UnityEngine;
using System.Collections;

public class EnemyAi3 : MonoBehaviour
{
    private IEnumerator Start()
    {
        EnemyMotorM theMotor = GetComponent<EnemyMotorM>();
        Transform theTarget = GameObject.FindWithTag("Player").transform;
        float theSpeed = Random.Range(0.03f, 0.04f);
        float theDirection = Mathf.Sign(theTarget.position.x - transform.position.x);
        float theSpeedH = theSpeed * theDirection;
        yield return null;
        theMotor.SetSpeedH(theSpeedH);

        while (true)
        {
            yield return new WaitForSeconds(1.618f);
            theDirection = Mathf.Sign(theTarget.position.x - transform.position.x);
            // For example, moving left at 0.03 with the player to the right gives a negative
            // product, so the new speed is +0.06 toward the player; if it was already heading
            // toward the player, it turns away at 0.03.
            if(theDirection * theSpeedH < 0f)
            {
                theSpeedH = Mathf.Sign(theSpeedH) * -2f * theSpeed;
            }
            else
            {
                theSpeedH = Mathf.Sign(theSpeedH) * -1f * theSpeed;
            }
            theMotor.SetSpeedH(theSpeedH);
        }
    }
}
