/*
 * Tracks one enemy's life and ends it in one of five ways. DamageDetector callbacks drain stamina
 * on beam hits or end the enemy on a crash or invasion, and AI scripts call SelfDestroy or GoAway.
 * The enemy becomes ACTIVE 0.1 s after Start, and each path acts only while ACTIVE. Every path
 * sets DEAD first, so at most one reports to the shared ScoreManager.
 */
using UnityEngine;
using System.Collections;

public class EnemyController : MonoBehaviour
{
    [SerializeField] private int itsLevel;
    [SerializeField] private int itsMaxStamina;
    [SerializeField] private GameObject itsExplosionEffect;
    [SerializeField] private GameObject itsExplosionEffect2;
    [SerializeField] private GameObject itsCrashEffect;
    [SerializeField] private GameObject itsInvasionEffect;
    [SerializeField] private GameObject itsDestroyEffect;
    [SerializeField] private bool itsExplodedMsgFlag = false;
    private Transform itsTransform;
    /// <summary>
    /// Beam hits left before death.
    /// </summary>
    private int itsStamina;

    private enum enumEnemyPhase
    {
        INIT,
        ACTIVE,
        DEAD
    };
    private enumEnemyPhase itsPhase;
    /// <summary>
    /// Static and shared by all enemies; EnemyMother sets it in its Start, and it must be set
    /// before any enemy scores.
    /// </summary>
    private static ScoreManager itsScoreManager;

    private void Awake()
    {
        itsTransform = transform;
        GetComponent<DamageDetector>().SetDelegate(OnBeamSignal, OnCrashSignal, OnInvasionSignal);
        itsStamina = itsMaxStamina;
    }

    private IEnumerator Start()
    {
        yield return new WaitForSeconds(0.1f);
        itsPhase = enumEnemyPhase.ACTIVE;
    }

    private void OnBeamSignal()
    {
        // The decrement runs on every hit, whatever the phase, so hits in the first 0.1 s still
        // count, but death waits for a hit after activation. For example, with stamina 3 the third
        // active hit kills.
        if (--itsStamina < 1 && itsPhase == enumEnemyPhase.ACTIVE)
        {
            itsPhase = enumEnemyPhase.DEAD;
            // The height factor adds 2.5 to y, floors at 0 and divides by 5.5: y = 0.25 gives 0.5,
            // and y = -3 gives 0.
            itsScoreManager.EnemyHit(itsLevel, Mathf.Max(itsTransform.position.y + 2.5f, 0f) / 5.5f);
            if (itsExplosionEffect)
            {
                Instantiate(itsExplosionEffect, itsTransform.position, Quaternion.identity);
            }
            if (itsExplosionEffect2)
            {
                Instantiate(itsExplosionEffect2, itsTransform.position, Quaternion.identity);
            }
            if (itsExplodedMsgFlag)
            {
                // Reaches this object and all of its children before they are detached;
                // DontRequireReceiver skips objects without the method.
                BroadcastMessage("EnemyExploded", SendMessageOptions.DontRequireReceiver);
            }
            // Detaching before Destroy keeps the child objects alive; EnemyMotorS on those
            // children sees the missing parent and starts moving on its own.
            itsTransform.DetachChildren();
            Destroy(gameObject);
        }
    }

    private void OnCrashSignal()
    {
        if (itsPhase == enumEnemyPhase.ACTIVE)
        {
            itsPhase = enumEnemyPhase.DEAD;
            itsScoreManager.EnemyCrash(itsLevel);
            if (itsCrashEffect)
            {
                Instantiate(itsCrashEffect, itsTransform.position, Quaternion.identity);
            }
            itsTransform.DetachChildren();
            Destroy(gameObject);
        }
    }

    private void OnInvasionSignal()
    {
        if (itsPhase == enumEnemyPhase.ACTIVE)
        {
            itsPhase = enumEnemyPhase.DEAD;
            itsScoreManager.EnemyInvasion();
            if (itsInvasionEffect)
            {
                Instantiate(itsInvasionEffect, itsTransform.position, Quaternion.identity);
            }
            itsTransform.DetachChildren();
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Removes the enemy with its destroy effect and reports no score.
    /// </summary>
    public void SelfDestroy()
    {
        if (itsPhase == enumEnemyPhase.ACTIVE)
        {
            itsPhase = enumEnemyPhase.DEAD;
            if (itsDestroyEffect)
            {
                Instantiate(itsDestroyEffect, itsTransform.position, Quaternion.identity);
            }
            itsTransform.DetachChildren();
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Unlike the other paths, this one spawns no effect and keeps its children, so they are
    /// destroyed with it; the flag decides whether an invasion is reported.
    /// </summary>
    public void GoAway(bool theInvasionFlag)
    {
        if (itsPhase == enumEnemyPhase.ACTIVE)
        {
            itsPhase = enumEnemyPhase.DEAD;
            if (theInvasionFlag)
            {
                itsScoreManager.EnemyInvasion();
            }
            Destroy(gameObject);
        }
    }

    public static void SetScoreManager(ScoreManager theValue)
    {
        itsScoreManager = theValue;
    }
}
