/*
 * Assigns sprites from GameSpriteProvider to the boss body and its named child parts once at
 * start, then removes this component. The trunk "Enemy4b" holds "Enemy4bs", and each of its five
 * children "Enemy4c1" to "Enemy4c5" gets the tentacle sprite. Their heights shrink from 0.15 on
 * the first, to 0.1 on the second and third, to 0.05 on the last two.
 */
using UnityEngine;

public class BossSpriteSetup : MonoBehaviour
{
    private void Start()
    {
        Transform theStructure = transform;
        Transform theTrunkM = theStructure.Find("Enemy4b");
        // Transform.Find searches only direct children, so each part is looked up under its own
        // parent rather than from the root.
        Transform theTrunk = theTrunkM.Find("Enemy4bs");
        // SpriteRenderer.size is used only in sliced or tiled draw modes; each vector is width by
        // height, and the width is fixed at 0.05.
        Vector2 theTileSet1 = new Vector2(0.05f, 0.05f);
        Vector2 theTileSet2 = new Vector2(0.05f, 0.1f);
        Vector2 theTileSet3 = new Vector2(0.05f, 0.15f);

        GetComponent<SpriteRenderer>().sprite = GameSpriteProvider.GetBossBody();
        theTrunkM.GetComponent<SpriteRenderer>().sprite = GameSpriteProvider.GetBossTrunk();
        SpriteRenderer theSprite1 = theTrunk.Find("Enemy4c1").GetComponent<SpriteRenderer>();
        theSprite1.sprite = GameSpriteProvider.GetTentacle();
        theSprite1.size = theTileSet3;
        SpriteRenderer theSprite2 = theTrunk.Find("Enemy4c2").GetComponent<SpriteRenderer>();
        theSprite2.sprite = GameSpriteProvider.GetTentacle();
        theSprite2.size = theTileSet2;
        SpriteRenderer theSprite3 = theTrunk.Find("Enemy4c3").GetComponent<SpriteRenderer>();
        theSprite3.sprite = GameSpriteProvider.GetTentacle();
        theSprite3.size = theTileSet2;
        SpriteRenderer theSprite4 = theTrunk.Find("Enemy4c4").GetComponent<SpriteRenderer>();
        theSprite4.sprite = GameSpriteProvider.GetTentacle();
        theSprite4.size = theTileSet1;
        SpriteRenderer theSprite5 = theTrunk.Find("Enemy4c5").GetComponent<SpriteRenderer>();
        theSprite5.sprite = GameSpriteProvider.GetTentacle();
        theSprite5.size = theTileSet1;
        theStructure.Find("Enemy4d").GetComponent<SpriteRenderer>().sprite = GameSpriteProvider.GetStar();
        // Destroy(this) removes only this component, so the game object keeps the sprites just
        // assigned.
        Destroy(this);
    }
}
