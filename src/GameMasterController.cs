/*
 * Drives the menu flow. Start registers callbacks on the enemy spawner and the three menu buttons;
 * an opening coroutine then waits for the title object to destroy itself, shows the story and
 * opens the menu. Each button callback hides the story and runs a sequence that first closes the
 * menu: start hands play to the spawner, help waits for the help object to deactivate, and quit
 * withdraws the cannon and exits. When the spawner signals the end of a game, the menu reopens.
 */
using UnityEngine;
using System.Collections;

public class GameMasterController : MonoBehaviour {

  [SerializeField] EnemyMother itsEnemyMother = null;
  [SerializeField] CannonController itsCannon;

  [SerializeField] TargetButtonAction itsStartButton;
  [SerializeField] TargetButtonAction itsHelpButton;
  [SerializeField] TargetButtonAction itsQuitButton;

  [SerializeField] GameObject        itsMenuGuide;

  [SerializeField] UiPanelMotor itsPanelL;
  [SerializeField] UiPanelMotor itsPanelR;

  [SerializeField] GameStoryAction itsGameStory;

  [SerializeField] GameObject itsGameTitle;
  [SerializeField] GameObject itsByeScreenPrefab;

  [SerializeField] GameObject itsHelp = null;

  private MouseClickDispatcher itsMouseClickDispatcher;

//-------------------------------------------
// Scripting Interface Functions
void Start() {
  itsMouseClickDispatcher = GetComponent<MouseClickDispatcher>();

  itsEnemyMother.SetDelegate(OnEndSignal);

  itsStartButton.SetDelegate(OnStartSignal);
  itsHelpButton.SetDelegate(OnHelpSignal);
  itsQuitButton.SetDelegate(OnQuitSignal);

  StartCoroutine(OpeningSequence());
}

//-------------------------------------------
// Private Functions
IEnumerator OpeningSequence() {

  yield return new WaitForSeconds(1f);

  // Waits until the title object is destroyed; Unity's object truth test treats a destroyed object
  // as false.
  while (itsGameTitle) {
    yield return new WaitForSeconds(0.1f);
  }

  yield return new WaitForSeconds(0.1f);

  itsGameStory.ShowStory();

  yield return new WaitForSeconds(0.1f);

  yield return MenuStartSequence();

  // Click dispatch is switched on only after the first menu has been shown.
  itsMouseClickDispatcher.SetActive(true);
}

IEnumerator MenuStartSequence() {

  // Shared by the opening, the help return and the game end. The buttons and guide appear 0.3
  // seconds after the panels start showing.
  itsPanelL.ShowPanel();
  itsPanelR.ShowPanel();

  yield return new WaitForSeconds(0.3f);

  AudioClipPlayer.PlayReady();

  itsStartButton.SetActive(true);
  itsHelpButton.SetActive(true);
  itsQuitButton.SetActive(true);

  itsMenuGuide.SetActive(true);
}

IEnumerator MenuStopSequence() {

  itsStartButton.SetActive(false);
  itsHelpButton.SetActive(false);
  itsQuitButton.SetActive(false);

  itsMenuGuide.SetActive(false);

  yield return new WaitForSeconds(0.05f);

  itsPanelL.HidePanel();
  itsPanelR.HidePanel();

  yield return new WaitForSeconds(0.25f);
}

void OnStartSignal() {

  // Only the first menu choice hides the story; clearing the field stops later choices from hiding
  // it again.
  if (itsGameStory != null) {
    itsGameStory.HideStory();
    itsGameStory = null;
  }

  Cursor.visible = false;

  StartCoroutine(GameStartSequence());
}

IEnumerator GameStartSequence() {

  yield return MenuStopSequence();

  yield return new WaitForSeconds(0.7f);

  System.GC.Collect();

  yield return null;

  itsEnemyMother.StartGame();
}

void OnHelpSignal() {

  if (itsGameStory != null) {
    itsGameStory.HideStory();
    itsGameStory = null;
  }

  StartCoroutine(HelpSequence());
}

IEnumerator HelpSequence() {

  yield return MenuStopSequence();

  yield return new WaitForSeconds(0.2f);

  itsHelp.SetActive(true);

  yield return new WaitForSeconds(1f);

  // Checks every 0.1 seconds until the help object has been deactivated, then reopens the menu.
  while (itsHelp.activeSelf) {
    yield return new WaitForSeconds(0.1f);
  }

  yield return new WaitForSeconds(0.3f);

  yield return MenuStartSequence();
}

void OnQuitSignal() {

  // Only the quit path turns click dispatch off, and nothing in this class turns it back on.
  itsMouseClickDispatcher.SetActive(false);

  if (itsGameStory != null) {
    itsGameStory.HideStory();
    itsGameStory = null;
  }

  StartCoroutine(GameQuitSequence());
}

IEnumerator GameQuitSequence() {

  yield return MenuStopSequence();

  yield return null;

  itsCannon.Withdraw();

  yield return new WaitForSeconds(0.3f);

  Instantiate(itsByeScreenPrefab);

  yield return new WaitForSeconds(0.7f);

  // In the editor Application.Quit has no effect, so a message is printed instead.
  if (Application.isEditor) {
    print ("QUIT");
  }
  else {
    Application.Quit();
  }
}

void OnEndSignal() {
  StartCoroutine(GameEndSequence());
}

IEnumerator GameEndSequence() {

  // Waits 3.8 seconds after the spawner's end signal, then reopens the menu and shows the cursor
  // again after the start path hid it.
  yield return new WaitForSeconds(3.8f);

  yield return MenuStartSequence();

  Cursor.visible = true;
}
}
