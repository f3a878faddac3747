/*
 * Once EnemyMotorS signals that the part has no parent, checks its local x at once and then every
 * 5 s. With no parent, local x is world x. When it is 4.25 or more from zero, the part is removed
 * with GoAway(true), which counts as an invasion.
 */
using UnityEngine;
using System.Collections;

public class EnemyAi4c : MonoBehaviour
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
        Transform theTransform = transform;
        EnemyController theController = GetComponent<EnemyController>();
        while (Mathf.Abs(theTransform.localPosition.x) < 4.25f)
        {
            yield return new WaitForSeconds(5f);
        }
        theController.GoAway(true);
    }
}
