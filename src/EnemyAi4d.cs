/*
 * Decides what a boss part does after EnemyMotorX calls the start delegate. If the EnemyExploded
 * message arrived before the 0.1 s check, the sprite turns white and shows. After 0.9 s the
 * particle system starts and the circle collider turns on, and the part removes itself 3.5 s
 * later. Otherwise it leaves through GoAway(false), which reports nothing.
 */
using UnityEngine;
using System.Collections;

public class EnemyAi4d : MonoBehaviour
{
    private bool itsExplodedFlag = false;

    private void Start()
    {
        GetComponent<EnemyMotorX>().SetDelegate(OnEnemyStart);
    }

    /// <summary>
    /// Reached by name through EnemyController's BroadcastMessage, which is sent before the
    /// controller detaches its children.
    /// </summary>
    private void EnemyExploded()
    {
        itsExplodedFlag = true;
    }

    private void OnEnemyStart()
    {
        StartCoroutine(EnemyLifeSequence());
    }

    private IEnumerator EnemyLifeSequence()
    {
        yield return new WaitForSeconds(0.1f);
        EnemyController theController = GetComponent<EnemyController>();

        if (itsExplodedFlag)
        {
            SpriteRenderer theSprite = GetComponent<SpriteRenderer>();
            theSprite.color = Color.white;
            theSprite.enabled = true;
            yield return new WaitForSeconds(0.9f);

            GetComponent<ParticleSystem>().Play();
            GetComponent<CircleCollider2D>().enabled = true;
            yield return new WaitForSeconds(3.5f);

            theController.SelfDestroy();
        }
        else
        {
            theController.GoAway(false);
        }
    }
}
