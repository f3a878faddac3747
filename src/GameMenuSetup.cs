/*
 * Fills in the menu once at start. Each of the three buttons gets the shared ball sprite and its
 * own icon, and the three guide renderers get their sprites. The component then removes itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameMenuSetup : MonoBehaviour {
  void Start() {
    Transform theMasterPointer = transform;

    Transform theMenuGuide = theMasterPointer.Find("MenuGuide");

    Sprite[] theMenuIconTable  = MenuSpriteProvider.GetMenuIcon();
    Sprite   theMenuBall       = MenuSpriteProvider.GetMenuBall();
    Sprite[] theMenuGuideTable = MenuSpriteProvider.GetMenuGuideTable();

    // Icon table order is quit, start, help. Both tables need at least three entries.
    theMasterPointer.Find("QuitButton").GetComponent<TargetButtonAction>().Setup(theMenuBall, theMenuIconTable[0]);
    theMasterPointer.Find("StartButton").GetComponent<TargetButtonAction>().Setup(theMenuBall, theMenuIconTable[1]);
    theMasterPointer.Find("HelpButton").GetComponent<TargetButtonAction>().Setup(theMenuBall, theMenuIconTable[2]);

    theMenuGuide.Find("MenuGuide0").GetComponent<SpriteRenderer>().sprite = theMenuGuideTable[0];
    theMenuGuide.Find("MenuGuide1").GetComponent<SpriteRenderer>().sprite = theMenuGuideTable[1];
    theMenuGuide.Find("MenuGuide2").GetComponent<SpriteRenderer>().sprite = theMenuGuideTable[2];

    Destroy(this);
  }
}
