/*
 * Advances a building's sprite one stage per delivered brick; at stage 5 it shows the win text and
 * disables both players.
 */
using UnityEngine;

public class Building : MonoBehaviour
{
    public Sprite[] brickSprites = new Sprite[6];
    public GameObject myWinText, myPlayer, otherPlayer;
    int index;

    public void Build()
    {
        // Index starts at 0, so the first call shows brickSprites[1].
        index++;
        GetComponent<SpriteRenderer>().sprite = brickSprites[index];

        if (index == 5)
        {
            myWinText.SetActive(true);
            myPlayer.GetComponent<Player>().enabled = false;
            otherPlayer.GetComponent<Player>().enabled = false;
            index = 5;
        }
    }
}
