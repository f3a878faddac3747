/*
 * Runs the help panel each time its object is enabled. The first enable registers the page and
 * close callbacks. Each opening shows the current page's content, and after 0.5 seconds activates
 * the buttons and marks the panel active. A close is accepted only in the active phase; it hides
 * the page buttons and deactivates the object, and the next enable reopens it.
 */
using UnityEngine.UI;
using System.Collections;
using UnityEngine;

public class HelpManager : MonoBehaviour {

  [SerializeField] TargetSelectorAction[] itsPageButton  = new TargetSelectorAction[4];
  [SerializeField] Image itsContentImage = null;

  [SerializeField] TargetButtonAction itsCloseButton = null;

  string[] itsHelpString = new string[4];

  int  itsCurrentPage;
  Sprite[] itsHelpContents;

  private enumHelpPhase itsPhase = enumHelpPhase.INIT;

//-------------------------------------------
// Scripting Interface Functions

  private void OnEnable() {
    if (itsPhase == enumHelpPhase.INIT) {
      foreach (var theButton in itsPageButton) {
        theButton.SetDelegate(OnPageSignal); 
      }
      itsCloseButton.SetDelegate(OnCloseSignal);
    }

    itsPhase = enumHelpPhase.OPENING;

    StartCoroutine(OpenHelpSequence());
  }

  IEnumerator OpenHelpSequence() {

    // Contents are fetched and HelpSetup runs only when MakeSprites returns true; otherwise the
    // array from an earlier opening is reused.
    if (HelpSpriteProvider.MakeSprites()) {
      itsHelpContents = HelpSpriteProvider.GetHelpContents();
      GetComponent<HelpSetup>().SetUp();
    }

    // itsCurrentPage is kept between openings, so help reopens on the last page viewed, or on page
    // 0 the first time.
    itsContentImage.sprite = itsHelpContents[itsCurrentPage];

    yield return new WaitForSeconds(0.5f);

    for (int i = 0; i < 4; i++) {
      itsPageButton[i].SetActive(true);
      itsPageButton[i].SetSelect(i == itsCurrentPage);
    }

    itsCloseButton.SetActive(true);

    itsPhase = enumHelpPhase.ACTIVE;
  }

  private void OnPageSignal(int thePage) {
    // Only the previously selected button is deselected here.
    itsPageButton[itsCurrentPage].SetSelect(false);
    itsCurrentPage = thePage;
    itsContentImage.sprite = itsHelpContents[itsCurrentPage];
    
    AudioClipPlayer.PlayHelp();
  }

  private void OnCloseSignal() {
    // Close clicks during opening or closing are ignored, so the close sequence cannot run twice.
    if (itsPhase == enumHelpPhase.ACTIVE) {
      itsPhase = enumHelpPhase.CLOSING;
      StartCoroutine(CloseHelpSequence());
    }
  }

  IEnumerator CloseHelpSequence() {

    yield return new WaitForSeconds(0.1f);

    foreach (var theButton in itsPageButton) {
      theButton.SetActive(false);
    }

    yield return new WaitForSeconds(0.3f);

    gameObject.SetActive(false);

    itsPhase = enumHelpPhase.CLOSED;
  }

  private enum enumHelpPhase {
    INIT = 0, 
    OPENING,
    ACTIVE,
    CLOSING,
    CLOSED
  }

}
