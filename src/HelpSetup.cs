/*
 * Sets up the help panel once. It sets the frame sprite, gives the four page buttons the first
 * button sprite with their labels, and gives the close button the second sprite. The component
 * then removes itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpSetup : MonoBehaviour {

  public void SetUp() {
    var theMasterPointer = transform;

    var theHelp = theMasterPointer.Find("HelpCanvas").Find("HelpPanel").GetComponent<Image>();

    var thePageLabels = HelpSpriteProvider.GetPageLabels();

    Sprite[] theHelpButtonTable = MenuSpriteProvider.GetHelpButton();

    theHelp.sprite = MenuSpriteProvider.GetFrame();

    theMasterPointer.Find("PageButton0").GetComponent<TargetSelectorAction>().Setup(theHelpButtonTable[0], thePageLabels[0]);
    theMasterPointer.Find("PageButton1").GetComponent<TargetSelectorAction>().Setup(theHelpButtonTable[0], thePageLabels[1]);
    theMasterPointer.Find("PageButton2").GetComponent<TargetSelectorAction>().Setup(theHelpButtonTable[0], thePageLabels[2]);
    theMasterPointer.Find("PageButton3").GetComponent<TargetSelectorAction>().Setup(theHelpButtonTable[0], thePageLabels[3]);
    // Label index 4 belongs to the close button, so GetPageLabels must supply at least five
    // labels.
    theMasterPointer.Find("CloseButton").GetComponent<TargetButtonAction>().Setup(theHelpButtonTable[1], thePageLabels[4]);

    Destroy(this);
  }
}
