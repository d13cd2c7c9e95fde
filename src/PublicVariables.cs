/*
 * Holds match settings shared across scenes: player and dice color palettes, player counts, the
 * human players' colors and the indices of players still in the game. Awake sets defaults of seven
 * players and one human using the first palette color. Start keeps the object alive across scene
 * loads and rebuilds the survivor list as 0 to NumberOfPlayers-1.
 */
using System.Collections.Generic;
using UnityEngine;

public class PublicVariables : MonoBehaviour {
    //PUBLIC VARIABLES

    public Color[] PlayerColors = {
        new Color(0.21f,0.51f,0.82f),new Color(1f,0.278f,0.278f),new Color(0.33f,0.757f,0.33f),new Color(0.95f,0.79f,0.23f),
        new Color(0.99f,0.45f,0.84f),new Color(0.01f,0.89f,0.86f),new Color(1f,0.62f,0.168f),new Color(0.66f,0.459f,0.898f),
    };
    /// <summary>
    /// Indexed by the same team number as PlayerColors, eight entries each.
    /// </summary>
    public Color[] PlayerDiceColors = {
        new Color(0f,0.404f,0.980f),Color.red,new Color(0.486f,1f,0.486f),new Color(0.98f,0.945f,0.54f),
        new Color(1f,0.22f,1f),new Color(0.698f,1f,1f),new Color(1f,0.53f,0f),new Color(0.475f,0.16f,0.859f),
    };
    public int NumberOfPlayers;
    public int NumberHumanPlayers;
    public List<Color> HumanColors;
    public Color PlayerChosenColor = new Color(0.66f,0.459f,0.898f);
    public int PlayersLeft;
    public List<int> PlayersLeftList;    
    public bool Defeat;

    //QUAD VARIABLES
    public int QuadTextureW = 1280;

	void Awake () {
        NumberOfPlayers = 7;
        NumberHumanPlayers = 1;
		PlayerChosenColor = PlayerColors[0];
		// Relies on HumanColors already existing, since Awake never creates it.
		HumanColors.Add(PlayerChosenColor);
	}

	void Start () {
        DontDestroyOnLoad(this.gameObject);
        PlayersLeft = NumberOfPlayers;
        // Clear runs before the new list is assigned, so PlayersLeftList must already be non-null
        // here.
        PlayersLeftList.Clear();
        PlayersLeftList = new List<int>();
        for(var i=0; i<PlayersLeft; i++){
            PlayersLeftList.Add(i);
        }
        Defeat = false;
        Debug.Log("PlayerChosenColor &&&&&&" + PlayerChosenColor);
        Debug.Log("NumHumanPlayers " + NumberHumanPlayers);

    }

	void Update () {
			
	}
}
