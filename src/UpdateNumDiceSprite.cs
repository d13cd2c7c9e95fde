/*
 * Shows a region's dice count as a sprite tinted with the owning team's dice color. The region
 * index comes from the last two characters of the object's name, and the sprite index is the dice
 * count minus one. While no attack is in progress, each frame reapplies the tint and swaps the
 * sprite only when the count differs from the last one seen.
 */
using UnityEngine;

public class UpdateNumDiceSprite : MonoBehaviour {

    public string sheetname;
    private Sprite[] sprites;
    private SpriteRenderer sr;
    private string Name = "";
    private string[] names;
    private int NameInt;
    /// <summary>
    /// Starts at 0 and Start never sets it, so the first Update swaps the sprite again.
    /// </summary>
    private int LastNumDice;

    void Start () {
        sheetname = "Sprites/dice_spritesheet_bright_border_thick2";
        sprites = Resources.LoadAll<Sprite> (sheetname); // loading sprites
        sr = gameObject.GetComponent<SpriteRenderer>();
        Name = transform.name;
        // A name ending in "07" gives 7; a name not ending in two digits makes int.Parse throw.
        NameInt = int.Parse(Name.Substring(Name.Length-2));

        Debug.Log("Name/NameInt " + Name + " / " + NameInt);
        // A region with 3 dice picks sprite index 2; a count of 0 gives index -1, outside the
        // array.
        ChangeSprite(GameObject.Find("Quad").GetComponent<MainLoop>().MainGameBoard.GetRegionList()[NameInt].GetNumDice() - 1);
    }

    void Update () {

        if(GameObject.Find("Quad").GetComponent<MainLoop>().PlayerAttackOngoing == false){
        UpdateSprite();
        }
    }

    public void ChangeSprite(int index)
    {
        sr.sprite = sprites[index];
        sr.material.SetColor("_Color", GameObject.Find("Quad").GetComponent<MainLoop>().MainGameBoard.GetPlayerDiceColors()[GameObject.Find("Quad").GetComponent<MainLoop>().MainGameBoard.GetRegionList()[NameInt].GetTeamId()]);

    }

    public void UpdateSprite()
    {
        sr.material.SetColor("_Color", GameObject.Find("Quad").GetComponent<MainLoop>().MainGameBoard.GetPlayerDiceColors()[GameObject.Find("Quad").GetComponent<MainLoop>().MainGameBoard.GetRegionList()[NameInt].GetTeamId()]);
        if(GameObject.Find("Quad").GetComponent<MainLoop>().MainGameBoard.GetRegionList()[NameInt].GetNumDice() != LastNumDice){
            ChangeSprite(GameObject.Find("Quad").GetComponent<MainLoop>().MainGameBoard.GetRegionList()[NameInt].GetNumDice() - 1);
            LastNumDice = GameObject.Find("Quad").GetComponent<MainLoop>().MainGameBoard.GetRegionList()[NameInt].GetNumDice();

        }

    }
}
