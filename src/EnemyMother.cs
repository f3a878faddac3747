/*
 * Runs one game's enemy waves and reports their end. StartGame notifies the ScoreManager and
 * launches a coroutine. It spawns 120 enemies one second apart at random x slots, with higher
 * prefab indices becoming possible as the count grows, then two bosses side by side. It polls
 * every 0.1 s until every boss part and spawned enemy is gone. Then it calls GameEnd and the
 * delegate from SetDelegate, which must be set by then. Start passes the ScoreManager to
 * EnemyController's static field.
 */
using UnityEngine;
using System.Collections;
using System;

public class EnemyMother : MonoBehaviour
{
    /// <summary>
    /// The spawn loop picks from indices 0 to 3, and index 4 is used for both bosses.
    /// </summary>
    [SerializeField] private GameObject[] itsEnemyPrefab = new GameObject[5];
    [SerializeField] private ScoreManager itsScoreManager;
    /// <summary>
    /// Read at each spawn, so SetEnemyAlpha affects only enemies created afterwards.
    /// </summary>
    private float itsEnemyAlpha = 0.6f;
    private Transform itsTransform;
    private Action itsEndSignal;
    
    void Awake()
    {
        itsTransform = transform;
    }

    private void Start()
    {
        EnemyController.SetScoreManager(itsScoreManager);
    }

    public void StartGame()
    {
        itsScoreManager.GameStart();
        StartCoroutine(GenerateEnemySequence());
    }

    private IEnumerator GenerateEnemySequence()
    {
        // Kept so the final wait can test each slot; Unity treats a destroyed object as false.
        GameObject[] theEnemy = new GameObject[120];

        Vector3 thePosition = new Vector3(0f, 3.17f, 0);
        Quaternion theRotation = Quaternion.identity;

        yield return new WaitForSeconds(1.5f);

        // The integer Range excludes its upper bound, giving a starting slot from 1 to 75.
        int thePositionX = UnityEngine.Random.Range(1, 76);
        for (int theIndex = 0; theIndex < 120; theIndex++)
        {
            // The integer division theIndex/30 widens the choice: spawns 0–29 pick kind 0, 30–59
            // pick 0 or 1, 60–89 pick up to 2, and 90–119 pick up to 3; flooring at most 3.95
            // never yields 4.
            int theEnemyKind = Mathf.FloorToInt(UnityEngine.Random.Range(0f, theIndex/30 + 0.95f));
            // Adding 1 to 76 modulo 77 never repeats the previous slot. Slots 0 to 76 map to x
            // from -3.8 to 3.8 in 0.1 steps, so slot 38 is x = 0.
            thePositionX = (thePositionX + UnityEngine.Random.Range(1, 77)) % 77;
            thePosition.x = (thePositionX - 38) / 10f;
            theEnemy[theIndex] = Instantiate(itsEnemyPrefab[theEnemyKind], thePosition, theRotation, itsTransform);
            theEnemy[theIndex].name = "Enemy" + theIndex.ToString("D3");
            SpriteRenderer theSprite = theEnemy[theIndex].GetComponent<SpriteRenderer>();
            Color theColor = theSprite.color;
            theColor.a = itsEnemyAlpha;
            theSprite.color = theColor;
            yield return new WaitForSeconds(1f);
        }

        // Spawning takes about 120 s, followed by a 10 s pause before the bosses.
        yield return new WaitForSeconds(10f);

        // The boss pair is centred at a random x from -2.0 to 2.0 at y = 3.5 and split by 0.5 to
        // 1.0 each way; for example, centre slot 10 with margin 7 puts BossL at 0.3 and BossR at
        // 1.7.
        int theCoverMargin = UnityEngine.Random.Range(5, 11);

        int thePositionY = 35;
        thePositionX = UnityEngine.Random.Range(-20, 21);
        thePosition.y = thePositionY / 10f;
        thePosition.x = (thePositionX - theCoverMargin) / 10f;
        GameObject theBoss1 = Instantiate(itsEnemyPrefab[4], thePosition, theRotation, itsTransform);
        theBoss1.name = "BossL";
        // Captures the root transform and every descendant at spawn time, so detached parts still
        // count in the wait below until they are destroyed.
        Transform[] theBossL = theBoss1.transform.GetComponentsInChildren<Transform>();
        foreach (Transform theChildTransform in theBossL)
        {
            SpriteRenderer theSprite = theChildTransform.GetComponent<SpriteRenderer>();
            if (theSprite)
            {
                Color theColor = theSprite.color;
                theColor.a = itsEnemyAlpha;
                theSprite.color = theColor;
            }
        }

        thePosition.x = (thePositionX + theCoverMargin) / 10f;
        GameObject theBoss2 = Instantiate(itsEnemyPrefab[4], thePosition, theRotation, itsTransform);
        theBoss2.name = "BossR";
        Transform[] theBossR = theBoss2.transform.GetComponentsInChildren<Transform>();
        foreach (Transform theChildTransform in theBossR)
        {
            SpriteRenderer theSprite = theChildTransform.GetComponent<SpriteRenderer>();
            if (theSprite)
            {
                Color theColor = theSprite.color;
                theColor.a = itsEnemyAlpha;
                theSprite.color = theColor;
            }
        }

        yield return new WaitForSeconds(1f);

        bool theEnemyExistsFlag = true;
        // Waits until every transform captured from BossL has been destroyed, then does the same
        // for BossR.
        while (theEnemyExistsFlag)
        {
            theEnemyExistsFlag = false;
            foreach (Transform theTransform in theBossL)
            {
                if (theTransform)
                {
                    theEnemyExistsFlag = true;
                    break;
                }
            }
            yield return new WaitForSeconds(0.1f);
        }

        theEnemyExistsFlag = true;
        while (theEnemyExistsFlag)
        {
            theEnemyExistsFlag = false;
            foreach (Transform theTransform in theBossR)
            {
                if (theTransform)
                {
                    theEnemyExistsFlag = true;
                    break;
                }
            }
            yield return new WaitForSeconds(0.1f);
        }

        // Finally waits for all 120 regular enemies.
        theEnemyExistsFlag = true;
        while (theEnemyExistsFlag)
        {
            theEnemyExistsFlag = false;
            foreach (GameObject theEnemyObject in theEnemy)
            {
                if (theEnemyObject)
                {
                    theEnemyExistsFlag = true;
                    break;
                }
            }
            yield return new WaitForSeconds(0.1f);
        }

        yield return new WaitForSeconds(0.1f);

        itsScoreManager.GameEnd();

        itsEndSignal();
    }

    public void SetDelegate(Action theEndSignal)
    {
        itsEndSignal = theEndSignal;
    }

    public void SetEnemyAlpha(float theValue)
    {
        itsEnemyAlpha = theValue;
    }
}
