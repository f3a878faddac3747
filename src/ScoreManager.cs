/*
 * Keeps the score, crash and invasion counts for one game, plus a table of the seven best scores.
 * Start registers the meteor callback, loads the table through UserDataManager and shows it.
 * GameStart resets the counters, EnemyHit, EnemyCrash and EnemyInvasion update them, and GameEnd
 * adds a clean-run bonus. GameEnd then runs a sequence that shows the result, inserts a qualifying
 * score with an animation and saves the table.
 */
using UnityEngine;
using System.Collections;
public class ScoreManager : MonoBehaviour {
  [SerializeField] GameObject itsScoreGroup = null;
  [SerializeField] NumberDisplay itsScoreNumber  = null;
  [SerializeField] NumberDisplay itsCrashNumber  = null;
  [SerializeField] NumberDisplay itsInvasionNumber = null;

  [SerializeField] NumberDisplay[] itsRecordNumber = new NumberDisplay[7];
  [SerializeField] ResultAction itsResultAction = null;

  [SerializeField] MeteorGenerator itsMeteorGenerator = null;

  private UserDataManager itsUserDataManager;

  private int itsScore;
  private int itsCrashCount;
  private int itsInvasionCount;

  /// <summary>
  /// Kept in descending order, with 0 for an empty slot. itsUpdateIndex marks the slot set by the
  /// last insertion; 7 means none.
  /// </summary>
  private int[] itsRecord = new int[7];
  private int   itsUpdateIndex = 7;

  private bool  itsMeteorFlag = false;

  private readonly Color itsRecordColor0 = new Color(1.0f, 0.6f, 0.0f, 1.0f);
  private readonly Color itsRecordColor1 = new Color(1.0f, 0.93333f, 0.0f, 1.0f);

//-------------------------------------------
// Constants
  readonly char[] itsSeparator = new char[]{ ',' };
  readonly byte[] itsBitTable  = new byte[]{ 1, 2, 4, 8, 16, 32, 64, 128 };

//-------------------------------------------
// Unity Functions
private void Awake() {
  itsUserDataManager = GetComponent<UserDataManager>();
}

void Start() {
  itsMeteorGenerator.SetDelegate(MeteorSignal);
  
  RestoreRecord();

  StartCoroutine(StartupSequence());
}

IEnumerator StartupSequence() {
  yield return new WaitForSeconds(0.5f);

  for (int i = 0; i < 7; i++) {
    itsRecordNumber[i].SetColor(itsRecordColor0);

    // Empty slots stay blank on screen.
    if (0 < itsRecord[i]) {
      itsRecordNumber[i].SetValue(itsRecord[i]);
    }
  }
}


//-------------------------------------------
// Scripting Interface Functions
public void GameStart() {
  itsScore = 0;
  itsCrashCount = 0;
  itsInvasionCount = 0;

  itsScoreNumber.SetValue(itsScore);
  itsCrashNumber.SetValue(itsCrashCount);
  itsInvasionNumber.SetValue(itsInvasionCount);

  itsScoreGroup.SetActive(true);
}

public bool GameEnd() {

  bool theEndStatus = ((itsCrashCount + itsInvasionCount) == 0);

  if (theEndStatus) {
    itsScore = Mathf.Min ((itsScore + 10000), 131001);
  }

  StartCoroutine(GameEndSequence(theEndStatus));

  return theEndStatus;
}

IEnumerator GameEndSequence(bool theEndStatus) {

  yield return new WaitForSeconds(1f);

  itsScoreNumber.SetValue(itsScore);

  itsResultAction.ShowResult(itsScore, theEndStatus);

  yield return new WaitWhile(itsResultAction.RefBusy);

  itsScoreGroup.SetActive(false);

  // The previous game's new-record highlight goes back to the normal color before anything is
  // inserted.
  if (itsUpdateIndex < 7) {
    itsRecordNumber[itsUpdateIndex].SetColor(itsRecordColor0);
  }

  if (itsRecord[6] < itsScore) {

    yield return new WaitForSeconds(1f);

    itsUpdateIndex = 6; // 全記録よりスコアが低い

    // The display of the first empty slot among 0 to 5 is cleared. If none is empty, slot 6's old
    // score is overwritten.
    for (int i = 0; i < (7 - 1); i++) { 
      if (itsRecord[i] == 0) {
        itsUpdateIndex = i;
        break;
      }
    }

    itsRecordNumber[itsUpdateIndex].ResetValue();

    // Walks up from slot 5, moving each lower score down one place. Example: table 500, 300, rest
    // 0, score 400. Slots 5 to 2 are empty, slot 1 moves 300 into slot 2, and slot 0 stops the
    // walk, so 400 lands in slot 1.
    for (int i = (7 - 2); 0 <= i; i--) {

      yield return new WaitForSeconds(0.1f);

      if (itsScore <= itsRecord[i]) { // 挿入終了
        break;
      }

      itsUpdateIndex = i;

      if (0 < itsRecord[i]) { // 記録がある場合は下に移す
        itsRecord[i + 1] = itsRecord[i];
        itsRecordNumber[i + 1].SetValue(itsRecord[i + 1]);

        itsRecordNumber[i].ResetValue();
      }
    }

    yield return new WaitForSeconds(0.2f);

    AudioClipPlayer.PlayRecord();

    itsRecord[itsUpdateIndex] = itsScore;

    itsRecordNumber[itsUpdateIndex].SetColor(itsRecordColor1); // 新記録

    itsRecordNumber[itsUpdateIndex].SetValue(itsScore);
    itsRecordNumber[itsUpdateIndex].Blink(6);

    SaveRecord();
  }
  else {
    itsUpdateIndex = 7; // 全ランクインしていない
  }
}

void SaveRecord() {
  // Byte 0 holds one overflow bit per record, and each record's low 16 bits follow high byte
  // first. Example: 70000 sets its bit and stores 4464 as 17 and 112. The 131001 score cap keeps
  // every value below 0x20000.
  byte[] theBytes = new byte[15];

  theBytes[0] = 0;

  for (int i = 0; i < 7; i++) {
    int theRecord = itsRecord[i];

    if (0xFFFF < theRecord) {
      theBytes[0] += itsBitTable[i];
      theRecord -= 0x10000;
    }
    theBytes[i * 2 + 1] = (byte)(theRecord / 0x100);
    theBytes[i * 2 + 2] = (byte)(theRecord % 0x100);
  }

  itsUserDataManager.WriteBytes(theBytes);
}

void RestoreRecord() {
  byte[] theBytes = itsUserDataManager.ReadBytes();

  if (theBytes != null && theBytes.Length == 15) {
    for (int i = 0; i < 7; i++) {
      itsRecord[i] = ((0 < (theBytes[0] & itsBitTable[i])) ? 0x10000 : 0) + theBytes[i * 2 + 1] * 0x100 + theBytes[i * 2 + 2];
    }

    // Any entry larger than the one before it is cleared, so the table stays descending. With 100,
    // 200, 50 the 200 becomes 0, and then the 50 does too.
    for (int i = 1; i < 7; i++) {
      if (itsRecord[i - 1] < itsRecord[i]) {
        itsRecord[i] = 0;
      }
    }
  }
  else {
    for (int i = 0; i < 7; i++) {
      itsRecord[i] = 0;
    }
  }
}

public void EnemyHit(int theLevel, float theHeight) {

  // Example: level 2 at height 1.5 gives 900, plus 200 for a height above 1, doubled to 2200
  // during a meteor shower.
  int theScore = Mathf.RoundToInt(theLevel * 300 * theHeight);

  if (1f < theHeight) {
    theScore += theLevel * 100;
  }

  if (itsMeteorFlag) {
    theScore *= 2;
  }

  itsScore = Mathf.Min((itsScore + theScore), 131001);
  itsScoreNumber.SetValue(itsScore);
}

public void EnemyCrash(int theLevel) {
  // Each crash costs level times 100 points, and the score never drops below zero.
  itsScore = Mathf.Max((itsScore - (theLevel * 100)), 0);
  itsCrashCount++;

  itsScoreNumber.SetValue(itsScore);
  itsCrashNumber.SetValue(itsCrashCount);
}

public void EnemyInvasion() {
  itsInvasionCount++;
  itsInvasionNumber.SetValue(itsInvasionCount);
}



void MeteorSignal(bool theStatus) {
  itsMeteorFlag = theStatus;
}
}
