/*
 * When EnemyMotorS signals that this part has lost its parent, waits one frame and then removes it
 * through EnemyController.SelfDestroy.
 */
using UnityEngine;
using System.Collections;

public class EnemyAi4b : MonoBehaviour
{
    private void Start()
    {
        GetComponent<EnemyMotorS>().SetDelegate(OnEnemyStart);
    }

    private void OnEnemyStart()
    {
        StartCoroutine(EnemyLifeSequence());
    }

    private IEnumerator EnemyLifeSequence()
    {
        EnemyController theController = GetComponent<EnemyController>();
        yield return null;
        theController.SelfDestroy();
    }
}
