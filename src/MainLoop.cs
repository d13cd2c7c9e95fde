/*
 * Runs a turn-based dice battle on a map of Voronoi regions. Start reads the player counts from
 * the PublicVariables object, builds and renders the GameBoard, and then starts either the AI turn
 * coroutine or the human turn prompts. On each frame, Update turns a left click into a region
 * index: the first click selects one of the human's own regions, and the second click attacks a
 * neighbouring enemy region, which GameBoard.Attack resolves while DoDiceRollAnimations plays the
 * dice. When TurnIsDone is set, Update hides the dice results and starts
 * DoDistributeDiceWithDelay, which adds refill dice, advances the current player and hands control
 * to the next human or AI. PlayerAttackOngoing and DiceDistributionOngoing are shared with the
 * coroutines so that a turn cannot end halfway through an animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using csDelaunay;
using UnityEngine.UI;

/// <summary>
/// Holds all of the turn state for one game scene, and Update and the coroutines read and write it.
/// </summary>
public class MainLoop : MonoBehaviour {
	//Public
	public GameBoard MainGameBoard;
	/// <summary>
	/// Comes from PublicVariables in Start and is the modulus used to rotate turns in
	/// DoDistributeDiceWithDelay.
	/// </summary>
	public int NumPlayers;
	public int NumHumanPlayers;
	/// <summary>
	/// The region a human has selected to attack from; null means that nothing is selected and the
	/// next valid click makes a selection.
	/// </summary>
	public Region LastRegionClicked = null;
	public int PlayerTeam;
	/// <summary>
	/// Team ids played by humans; whenever the current player is not in this list, that turn is run
	/// by the AI coroutine.
	/// </summary>
	public List<int> PlayerTeams;
	/// <summary>
	/// Filled with 0 to NumPlayers-1, and the same list object is given to PublicVariables.
	/// </summary>
	public List<int> PlayersLeftList;
	/// <summary>
	/// Set by the end-turn button, by the AI coroutine, or by the current player having no regions;
	/// Update uses it once per turn end and then clears it.
	/// </summary>
	public bool TurnIsDone = false;
	public int NumAttackDice;
	public int NumDefendDice;
	public Sprite[] DiceRollSprites;
	public Region Clicked;
    public Region LastClicked;
    /// <summary>
    /// The defender's team, saved before Attack runs, so that the defender dice keep that colour
    /// even if the region is conquered.
    /// </summary>
    public int ClickedTeam;
	/// <summary>
	/// True from an attack click until DoDiceRollAnimations finishes; while it is true the turn
	/// cannot be ended and the refill sprites are not moved.
	/// </summary>
	public bool PlayerAttackOngoing = false;
	public bool DiceDistributionOngoing = false;
	public AudioClip AttackSuccess;
	public AudioClip AttackFailure;
	public AudioClip DiceRoll;
	public AudioClip DiceRoll2;
	public AudioClip DiceRoll3;
	public AudioClip DiceDistribute;
	public AudioSource Audio;
	/// <summary>
	/// The three roll sounds; Random.Range(0, 3) with integers picks index 0, 1 or 2.
	/// </summary>
	public AudioClip[] AudioClipArray;

	void Start () {
		AudioClipArray = new AudioClip[3]{ DiceRoll, DiceRoll2, DiceRoll3 };
		// WaitForSeconds runs on scaled time, so every coroutine here stalls if timeScale is left
		// at 0.
		Time.timeScale = 1; //Reset
		NumPlayers = GameObject.Find("PublicVariables").GetComponent<PublicVariables>().NumberOfPlayers;
		NumHumanPlayers = GameObject.Find("PublicVariables").GetComponent<PublicVariables>().NumberHumanPlayers;
		PlayersLeftList = new List<int>();
		for(int i = 0; i < NumPlayers; i++){
			PlayersLeftList.Add(i);
		}
		GameObject.Find("PublicVariables").GetComponent<PublicVariables>().PlayersLeftList = PlayersLeftList;
		PlayerTeams = new List<int>();
		MainGameBoard = new GameBoard(NumPlayers);
		MainGameBoard.ShuffleColors();
		// Each human takes the team that matches their chosen colour, so HumanColors needs at
		// least NumHumanPlayers entries.
		for (int i = 0; i < NumHumanPlayers; i++) {
			Debug.Log("z " + i);
			PlayerTeams.Add(MainGameBoard.AssignPlayerTeamByColor(GameObject.Find("PublicVariables").GetComponent<PublicVariables>().HumanColors[i]));
		}
		Debug.Log("PlayerTeam " + PlayerTeam);
		MainGameBoard.CreateMap();
		MainGameBoard.InitializeDiceRollSprites();
		MainGameBoard.RenderAll();
		MainGameBoard.InstantiateDiceSprites();
		MainGameBoard.InstantiateRefillSprites();
		LastRegionClicked = null;
		TurnIsDone = false;
		PlayerAttackOngoing = false;
		Debug.Log("After set " + MainGameBoard.GetCurrentPlayer());
		DiceRollSprites = Resources.LoadAll<Sprite> ("Sprites/diceroll_spritesheet_border_thick");
		// If an AI moves first, its turn starts at once; otherwise the human sees the banner and,
		// a little later, the reminder.
		if (!PlayerTeams.Contains(MainGameBoard.GetCurrentPlayer())) {
			StartCoroutine("DoAITurnNRWithDelay");
		} else {
			GameObject.Find("YourTurnBanner").GetComponent<YourTurnBanner>().FadeInOut();
			StartCoroutine("FirstTurnReminder");
		}
	}

	void Update () {
		if (Input.GetMouseButtonDown(0)) {
			int ClickedRegionIndex = FindClickedRegion();
			// A result of -1 (a miss, the end-turn button, or no region polygon hit) becomes a
			// null Clicked.
			Clicked = ClickedRegionIndex >= 0 ? MainGameBoard.GetRegionList()[ClickedRegionIndex] : null;
			// Clicks only do something on a human's turn while the game is neither won nor lost.
			if (Clicked != null && PlayerTeams.Contains(MainGameBoard.GetCurrentPlayer()) && !MainGameBoard.GetDefeat() && !MainGameBoard.GetVictory()) {
				if (LastRegionClicked == null) { //Past this point, region is executable meaning attacking is possible
					// Only the human's own region with at least two dice can be selected; the
					// region is shaded dark and its neighbours are highlighted.
					if (Clicked.GetNumDice() > 1 && Clicked.GetTeamId() == MainGameBoard.GetCurrentPlayer()) {
						System.Diagnostics.Stopwatch stopWatch1 = new System.Diagnostics.Stopwatch();
						stopWatch1.Start();
						LastRegionClicked = Clicked;
						GameObject.Find("TurnReminder").GetComponent<UpdateTurnReminder>().ToggleText(false);
						MainGameBoard.HighlightNeighbors(LastRegionClicked, true);
						Debug.Log(string.Format("Highlight neighbors took {0} ms to complete", stopWatch1.ElapsedMilliseconds));
						MainGameBoard.HighlightRegion(LastRegionClicked, true, new Color (0.1f, 0.1f, 0.1f));
						Debug.Log(string.Format("Highlight region took {0} ms to complete", stopWatch1.ElapsedMilliseconds));
						stopWatch1.Stop();
						Debug.Log(string.Format("Selecting region took {0} ms to complete", stopWatch1.ElapsedMilliseconds));
					}
				} else if (Clicked.GetNeighbors().Contains(LastRegionClicked) && (Clicked.GetTeamId() != LastRegionClicked.GetTeamId())) { //Attack or play move
					System.Diagnostics.Stopwatch stopWatch2 = new System.Diagnostics.Stopwatch();
					stopWatch2.Start();
					MainGameBoard.SetBattleText(string.Empty);
					MainGameBoard.HighlightNeighbors(LastRegionClicked, false);
					MainGameBoard.HighlightRegion(Clicked, true);
					// The dice counts and the defender team are read before Attack changes the
					// regions, so the animation shows the counts from before the attack.
					NumAttackDice = LastRegionClicked.GetNumDice();
					NumDefendDice = Clicked.GetNumDice();
					ClickedTeam = Clicked.GetTeamId ();
					// The animation coroutine runs at once only up to its first yield, so Attack
					// below finishes before it reads LastAttackTotal.
					StartCoroutine("DoDiceRollAnimations");
					PlayerAttackOngoing = true;
					MainGameBoard.Attack(LastRegionClicked, Clicked); //Attack then highlight new region if conquered (handled be attack())
					// Keeps the attacker after the selection is cleared on the next line.
					LastClicked = LastRegionClicked; //Late as possible as it may be needed somewhere above (highlight)
					LastRegionClicked = null;
					stopWatch2.Stop();
					Debug.Log(string.Format("Attacking region took {0} ms to complete", stopWatch2.ElapsedMilliseconds)); 
				} else {
					// Cancels the selection: the highlights are removed and the next click starts
					// a new selection.
					MainGameBoard.HighlightNeighbors(LastRegionClicked, false);
					MainGameBoard.HighlightRegion (LastRegionClicked, false);
					LastRegionClicked = null;
				}
			}
		}
		// A player with no regions left ends the turn at once, so eliminated players are passed
		// over.
		if(MainGameBoard.GetTeamRegions(MainGameBoard.GetCurrentPlayer()).Count == 0){
			TurnIsDone = true;
		}
		// The refill sprites stay where they are while a human attack animation is running.
		if (!PlayerAttackOngoing) {
			MainGameBoard.RepositionRefillSprites();
		}
		MainGameBoard.CheckWinLoseConditions();
		if (TurnIsDone) {
			GameObject.Find("TurnReminder").GetComponent<UpdateTurnReminder>().ToggleText(false);
			MainGameBoard.SetBattleText(string.Empty);
			// Drops a half-made human selection so that its highlights do not carry into the next
			// turn.
			if (PlayerTeams.Contains(MainGameBoard.GetCurrentPlayer()) && LastRegionClicked != null) {
				MainGameBoard.HighlightNeighbors(LastRegionClicked, false);
				MainGameBoard.HighlightRegion (LastRegionClicked, false);
				LastRegionClicked = null;
			}
			string DiceResultName = string.Empty;
			// Eight result slots per side, indices 0 to 7, which matches the cap of eight dice
			// used during refill.
			for(int i = 0; i < 8; i++){
				DiceResultName = "DiceRollResultA" + i.ToString();
				GameObject.Find(DiceResultName).GetComponent<SpriteRenderer>().enabled = false;
				DiceResultName = "DiceRollResultD" + i.ToString();
				GameObject.Find(DiceResultName).GetComponent<SpriteRenderer>().enabled = false;
			}
			// TurnIsDone is cleared right after the start, so each turn end starts only one
			// distribution.
			StartCoroutine("DoDistributeDiceWithDelay");
			TurnIsDone = false;
		}
	}

	/// <summary>
	/// Returns the index of the clicked region or -1. The hit's texture coordinate is scaled to
	/// texture pixels and tested against each region polygon.
	/// </summary>
	int FindClickedRegion() {
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
        float m_x = 0;
        float m_y = 0;
        if (Physics.Raycast(ray, out hit, Mathf.Infinity)){
			Debug.DrawLine(ray.origin, hit.point);
			// The end-turn button only sets TurnIsDone when HumanMayEndTurn allows it, and it
			// never counts as a region.
			if(hit.collider.gameObject.name == "EndTurnButton"){
				if (HumanMayEndTurn()) {
					TurnIsDone = true;
				}
				return -1;
			}
			int ClickedRegionId = -1;//If it didn't loop then we got an invalid point somehow (edge)
			bool Found = false;
            // For example, a texture coordinate of (0.25, 0.5) on a 1024 by 512 texture gives the
            // point (256, 256).
            m_x = hit.textureCoord.x * MainGameBoard.TextureW;
            m_y = hit.textureCoord.y * MainGameBoard.TextureH;
            List<Vertex> Vertices; // Runs every click then gets sorted and ran through a collision thing, could be optimized somehow but I don't think it's terrible now, gets really slow after 100 regions maybe
			// For each site, the unique edge endpoints are collected, their angle to the site is
			// stored, they are sorted with Vertex.CompareTo, and the point is tested against the
			// resulting polygon; the first region that contains the point wins.
			for(int i = 0; i < MainGameBoard.GetRegionToSiteMap().Length; i++){
				Vertices = new List<Vertex>();
				foreach(Edge Edge in MainGameBoard.GetRegionToSiteMap()[i].Edges){
					float angle = 0;
					if(!Vertices.Contains(Edge.LeftVertex)){
						// Atan2(dy, dx) gives radians in the range -π to π; a vertex straight to
						// the right of the site gets 0.
						angle = Mathf.Atan2((Edge.LeftVertex.y - (MainGameBoard.GetRegionToSiteMap()[i].y)), (Edge.LeftVertex.x - (MainGameBoard.GetRegionToSiteMap()[i].x)));
						Edge.LeftVertex.AngleFromCenter = angle;
						Vertices.Add(Edge.LeftVertex);
					}
					if(!Vertices.Contains(Edge.RightVertex)){
						angle = Mathf.Atan2((Edge.RightVertex.y - (MainGameBoard.GetRegionToSiteMap()[i].y)), (Edge.RightVertex.x - (MainGameBoard.GetRegionToSiteMap()[i].x)));
						Edge.RightVertex.AngleFromCenter = angle;
						Vertices.Add(Edge.RightVertex);
					}
				}
				Vertices.Sort(//Sort from pos z+ at 0 deg and follow clockwise
					delegate(Vertex v1, Vertex v2)
					{
						return v1.CompareTo(v2);
					}
				);
				if (MainGameBoard.IsPointInPolygon(Vertices, new Vector2f(m_x, m_y))){//WARNING, this point is stll using flipped Y
					ClickedRegionId = i;
					Found = true;
					break;
				}
			}
			// Stays -1 when no polygon contains the point.
			return ClickedRegionId;
        }
		return -1;
    }

	/// <summary>
	/// Plays a whole AI turn. Own regions are walked in list order; each one with more than one die
	/// attacks the first enemy neighbour whose dice do not outnumber its own. The dice are rolled
	/// here instead of by GameBoard.Attack, then shown and applied.
	/// </summary>
	IEnumerator DoAITurnNRWithDelay() {
		//Do dice fighting with anim and pauses
		//On continue, split dice up to other regions with waiting
		//shart turn
		//Run until end turn
		int NumFights = 0; //Max fights total
		List<Region> RegionsToCheck;
		string DiceResultName = string.Empty;
		string DiceRollName = string.Empty;
		Texture2D tx = (Texture2D)(GameObject.Find("Quad").GetComponent<MeshRenderer>().material.mainTexture);
        // A conquered neighbour is inserted at i+1, so it is checked next and can carry the attack
        // onward within the same pass.
        RegionsToCheck = MainGameBoard.GetTeamRegions(MainGameBoard.GetCurrentPlayer()); //Copy list to prevent infinite loop of regions
		for (int i = 0; i < RegionsToCheck.Count; i++) {
			if (RegionsToCheck[i].GetNumDice() > 1) {
				List<Region> Neighbors = RegionsToCheck[i].GetNeighbors ();
				foreach (Region Neighbor in Neighbors) {
					// A tie counts: 3 dice may attack 3 dice, but not 4.
					if (Neighbor.GetTeamId () != RegionsToCheck [i].GetTeamId () && RegionsToCheck[i].GetNumDice() >= Neighbor.GetNumDice()) {
						MainGameBoard.HighlightRegion(RegionsToCheck[i], true, new Color (0.1f, 0.1f, 0.1f));
						yield return new WaitForSeconds(0.2f);
						MainGameBoard.HighlightRegion (Neighbor, true);
						NumFights++;
						MainGameBoard.SetBattleText(string.Empty);
						Debug.Log("Attack Called");
						for(int j = 0; j < 8; j++){
							DiceResultName = "DiceRollResultA" + j.ToString();
							GameObject.Find(DiceResultName).GetComponent<SpriteRenderer>().enabled = false;
							DiceResultName = "DiceRollResultD" + j.ToString();
							GameObject.Find(DiceResultName).GetComponent<SpriteRenderer>().enabled = false;
						}
						yield return new WaitForSeconds(0.1f);
						int AttackTotal = 0;
						int DefendTotal = 0;
						Audio.PlayOneShot(AudioClipArray[UnityEngine.Random.Range(0, 3)]);
						// Random.Range(1, 7) with integers gives 1 to 6, and roll-1 picks a result
						// sprite from 0 to 5.
						for (int j = 0; j < RegionsToCheck[i].GetNumDice(); j++) {
							int AttackRoll = UnityEngine.Random.Range (1, 7);
							Debug.Log("AttackRoll" + j + ": " + AttackRoll);
							AttackTotal += AttackRoll;
							DiceResultName = "DiceRollResultA" + j.ToString();
							DiceRollName = "DiceRollAttacker" + j.ToString();
							GameObject.Find(DiceRollName).GetComponent<SpriteRenderer>().enabled = true;
							GameObject.Find(DiceRollName).GetComponent<SpriteRenderer>().material.SetColor("_Color", MainGameBoard.GetPlayerColors()[MainGameBoard.GetCurrentPlayer()]);
							yield return new WaitForSeconds(0.02f);
							GameObject.Find(DiceRollName).GetComponent<SpriteRenderer>().enabled = false;
							GameObject.Find(DiceResultName).GetComponent<SpriteRenderer>().enabled = true;
							GameObject.Find(DiceResultName).GetComponent<SpriteRenderer>().material.SetColor("_Color", MainGameBoard.GetPlayerColors()[MainGameBoard.GetCurrentPlayer()]);
							GameObject.Find(DiceResultName).GetComponent<SpriteRenderer>().sprite = MainGameBoard.DiceResultSprites[AttackRoll-1];
							yield return new WaitForSeconds(0.05f);
						}
						for (int j = 0; j < Neighbor.GetNumDice(); j++) {
							int DefendRoll = UnityEngine.Random.Range (1, 7);
							Debug.Log("DefendRoll" + j + ": " + DefendRoll);
							DefendTotal += DefendRoll;
							DiceResultName = "DiceRollResultD" + j.ToString();
							DiceRollName = "DiceRollDefender" + j.ToString();
							GameObject.Find(DiceRollName).GetComponent<SpriteRenderer>().enabled = true;
							GameObject.Find(DiceRollName).GetComponent<SpriteRenderer>().material.SetColor("_Color", MainGameBoard.GetPlayerColors()[Neighbor.GetTeamId()]);
							yield return new WaitForSeconds(0.02f);
							GameObject.Find(DiceRollName).GetComponent<SpriteRenderer>().enabled = false;
							GameObject.Find(DiceResultName).GetComponent<SpriteRenderer>().enabled = true;
							GameObject.Find(DiceResultName).GetComponent<SpriteRenderer>().material.SetColor("_Color", MainGameBoard.GetPlayerColors()[Neighbor.GetTeamId()]);
							GameObject.Find(DiceResultName).GetComponent<SpriteRenderer>().sprite = MainGameBoard.DiceResultSprites[DefendRoll-1];
							yield return new WaitForSeconds(0.05f);
						}
						Debug.Log("Attacker: " + AttackTotal + " / Defender: " + DefendTotal);
						//SpaceInTEXT
						if (AttackTotal < 10 && DefendTotal < 10){
							if(AttackTotal > DefendTotal){
								MainGameBoard.SetBattleText(" <color=#DD0000>" + AttackTotal + "</color>     " + DefendTotal);
							} else {
								MainGameBoard.SetBattleText(" " + AttackTotal + "     <color=#DD0000>" + DefendTotal + "</color>");
							}
						} else if (AttackTotal < 10){
							if(AttackTotal > DefendTotal){
								MainGameBoard.SetBattleText(" <color=#DD0000>" + AttackTotal + "</color>    " + DefendTotal);
							} else {
								MainGameBoard.SetBattleText(" " + AttackTotal + "    <color=#DD0000>" + DefendTotal + "</color>");
							}
						} else if (DefendTotal < 10){
							if(AttackTotal > DefendTotal){
								MainGameBoard.SetBattleText("<color=#DD0000>" + AttackTotal + "</color>     " + DefendTotal);
							} else {
								MainGameBoard.SetBattleText(AttackTotal + "     <color=#DD0000>" + DefendTotal + "</color>");
							}
						} else {
							if(AttackTotal > DefendTotal){
								MainGameBoard.SetBattleText("<color=#DD0000>" + AttackTotal + "</color>    " + DefendTotal);
							} else {
								MainGameBoard.SetBattleText(AttackTotal + "    <color=#DD0000>" + DefendTotal + "</color>");
							}
						}
						//SpaceInTEXT
						yield return new WaitForSeconds(0.05f);
						// These are the same board fields that DoDiceRollAnimations reads for its
						// result sound.
						MainGameBoard.LastAttackTotal = AttackTotal;
						MainGameBoard.LastDefendTotal = DefendTotal;
						// The attacker must beat the defender outright. On a win the neighbour
						// changes team and takes the attacker's dice minus one, and its area is
						// flood-filled with the new colour; for example, an attacker with 5 dice
						// leaves 4 on the neighbour and keeps 1.
						if (AttackTotal > DefendTotal) {
							Audio.PlayOneShot(AttackSuccess);
							Neighbor.SetTeamId(RegionsToCheck[i].GetTeamId());
							Neighbor.SetNumDice(RegionsToCheck[i].GetNumDice () - 1);
							RegionsToCheck[i].SetNumDice(1);
							TextureExtension.FloodFillArea(tx, (int)MainGameBoard.GetRegionToSiteMap()[Neighbor.GetRegionId()].x, (int)MainGameBoard.GetRegionToSiteMap()[Neighbor.GetRegionId()].y, MainGameBoard.GetPlayerColors()[MainGameBoard.GetRegionList()[RegionsToCheck[i].GetRegionId()].GetTeamId()]);
							RegionsToCheck.Insert(i+1, Neighbor);
						} else {
							Audio.PlayOneShot(AttackFailure);
						}
						// The attacker is left with one die whether it wins or loses.
						RegionsToCheck[i].SetNumDice(1);
						MainGameBoard.HighlightRegion(Neighbor, false);
						MainGameBoard.HighlightRegion(RegionsToCheck[i], false);
						// Each region makes at most one attack per pass.
						break;
					}
				}
			}
		}
		// After a one-second pause the results are hidden, the turn ends, and any leftover dice
		// animation is stopped.
		yield return new WaitForSeconds(1);
		for(int j = 0; j < 8; j++){
			DiceResultName = "DiceRollResultA" + j.ToString();
			GameObject.Find(DiceResultName).GetComponent<SpriteRenderer>().enabled = false;
			DiceResultName = "DiceRollResultD" + j.ToString();
			GameObject.Find(DiceResultName).GetComponent<SpriteRenderer>().enabled = false;
		}
		TurnIsDone = true;
		StopCoroutine("DoDiceRollAnimations");
	}
	/// <summary>
	/// Hands out the refill dice one at a time to random regions of the current player that have
	/// fewer than 8 dice. A full region is taken out of the pool and counted, and the loop stops
	/// when the dice run out or every region is full. For example, with 3 dice and regions A(8) and
	/// B(2): drawing A removes it, and B ends with 5.
	/// </summary>
	IEnumerator DoDistributeDiceWithDelay() {
		DiceDistributionOngoing = true;
		int RefillDice = MainGameBoard.CalcRefillDice(MainGameBoard.GetCurrentPlayer());
		List<Region> Regions = MainGameBoard.GetTeamRegions(MainGameBoard.GetCurrentPlayer());
		int Size = Regions.Count;
		int Full = 0;
		// Full reaches Size exactly when the pool is empty, so Random.Range never picks from an
		// empty list.
		while (RefillDice > 0 && Full != Size) {
			Region Region = Regions[UnityEngine.Random.Range(0, Regions.Count)];
			if (Region.GetNumDice () != 8) {
				Region.SetNumDice (Region.GetNumDice () + 1);
				RefillDice--;
				Audio.PlayOneShot(DiceDistribute);
				yield return new WaitForSeconds(0.1f);
			} else {
				Full++;
				Regions.Remove (Region);
			}
		}
		// The next player wraps around: with 4 players, player 3 is followed by player 0.
		MainGameBoard.SetCurrentPlayer((MainGameBoard.GetCurrentPlayer() + 1) % NumPlayers);
		DiceDistributionOngoing = false;
			string DiceResultName = string.Empty;
			for(int i = 0; i < 8; i++){
				DiceResultName = "DiceRollResultA" + i.ToString();
				GameObject.Find(DiceResultName).GetComponent<SpriteRenderer>().enabled = false;
				DiceResultName = "DiceRollResultD" + i.ToString();
				GameObject.Find(DiceResultName).GetComponent<SpriteRenderer>().enabled = false;
			}
		// A human gets the banner and the reminder, and an AI with regions gets its turn. In any
		// other case, such as an eliminated AI, TurnIsDone is set so that Update moves to the next
		// player.
		if (PlayerTeams.Contains(MainGameBoard.GetCurrentPlayer()) && !MainGameBoard.GetDefeat()) {
			GameObject.Find("YourTurnBanner").GetComponent<YourTurnBanner>().FadeInOut();
			yield return new WaitForSeconds(0.1f);
			GameObject.Find("TurnReminder").GetComponent<UpdateTurnReminder>().ToggleText(true);
		} else if (!PlayerTeams.Contains(MainGameBoard.GetCurrentPlayer()) && MainGameBoard.GetTeamRegions(MainGameBoard.GetCurrentPlayer()).Count != 0) { //Skip if defeat
			yield return new WaitForSeconds(0.2f);
			StartCoroutine("DoAITurnNRWithDelay");
		} else {
			TurnIsDone = true;
		}
	}

	/// <summary>
	/// Shows the dice for a human attack. Update starts it just before Attack, and the results are
	/// read only after the first wait, by which time Attack has finished.
	/// </summary>
	IEnumerator DoDiceRollAnimations() {
		//Do dice fighting with anim and pauses
		//On continue, split dice up to other regions with waiting
		//shart turn
		//Run until end turn
		Texture2D tx = (Texture2D)(GameObject.Find("Quad").GetComponent<MeshRenderer>().material.mainTexture);
		string DiceRollName = string.Empty;
		string DiceResultName = string.Empty;
		// Read before the first yield: clicks during the animation change Clicked and LastRegionClicked.
		Region Defender = Clicked;
		Region Attacker = LastRegionClicked;
		yield return new WaitForSeconds(0.1f);
		Audio.PlayOneShot(AudioClipArray[UnityEngine.Random.Range(0, 3)]);
		// Runs up to NumAttackDice objects, named with indices 0 to 7.
		for (int i = 0; i < NumAttackDice; i++) {
			DiceRollName = "DiceRollAttacker" + i.ToString();
			DiceResultName = "DiceRollResultA" + i.ToString();
			Debug.Log("i/NumAttackDice/DiceRollName: " + i + "/" + NumAttackDice + "/" + DiceRollName);
			GameObject.Find(DiceRollName).GetComponent<SpriteRenderer>().enabled = true;
			GameObject.Find(DiceRollName).GetComponent<SpriteRenderer>().material.SetColor("_Color", MainGameBoard.GetPlayerColors()[MainGameBoard.GetCurrentPlayer()]);
			yield return new WaitForSeconds(0.04f);
			GameObject.Find(DiceRollName).GetComponent<SpriteRenderer>().enabled = false;
			GameObject.Find(DiceResultName).GetComponent<SpriteRenderer>().enabled = true;
			GameObject.Find(DiceResultName).GetComponent<SpriteRenderer>().material.SetColor("_Color", MainGameBoard.GetPlayerColors()[MainGameBoard.GetCurrentPlayer()]);
			yield return new WaitForSeconds(0.1f);
		}
		Audio.PlayOneShot(AudioClipArray[UnityEngine.Random.Range(0, 3)]);
		for (int i = 0; i < NumDefendDice; i++) {
			DiceRollName = "DiceRollDefender" + i.ToString();
			DiceResultName = "DiceRollResultD" + i.ToString();
			Debug.Log("Clicked Team " + Defender.GetTeamId());
			GameObject.Find(DiceRollName).GetComponent<SpriteRenderer>().enabled = true;
			GameObject.Find(DiceRollName).GetComponent<SpriteRenderer>().material.SetColor("_Color", MainGameBoard.GetPlayerColors()[ClickedTeam]);
			yield return new WaitForSeconds(0.04f);
			GameObject.Find(DiceRollName).GetComponent<SpriteRenderer>().enabled = false;
			GameObject.Find(DiceResultName).GetComponent<SpriteRenderer>().enabled = true;
			GameObject.Find(DiceResultName).GetComponent<SpriteRenderer>().material.SetColor("_Color", MainGameBoard.GetPlayerColors()[ClickedTeam]);
			yield return new WaitForSeconds(0.1f);
		}
		MainGameBoard.HighlightRegion(Defender, false);
		MainGameBoard.HighlightRegion (Attacker, false);
        // Uploads any pixel changes made to the map texture during the attack.
        tx.Apply();
		// Clearing this flag allows the turn to end again and the refill sprites to move.
		PlayerAttackOngoing = false;
		// As in the AI turn, only a strictly greater total counts as a success.
		if (MainGameBoard.LastAttackTotal > MainGameBoard.LastDefendTotal){
			Audio.PlayOneShot(AttackSuccess);
		} else {
			Audio.PlayOneShot(AttackFailure);
		}
	}
	/// <summary>
	/// A human's turn, with no attack animation or refill running: the turn may be ended.
	/// </summary>
	public bool HumanMayEndTurn() {
		return PlayerTeams.Contains(MainGameBoard.GetCurrentPlayer()) && !PlayerAttackOngoing && !DiceDistributionOngoing;
	}

	/// <summary>
	/// Shows the reminder 0.2 seconds after the opening banner on a human first turn.
	/// </summary>
	IEnumerator FirstTurnReminder() {
		yield return new WaitForSeconds(0.2f);
		GameObject.Find("TurnReminder").GetComponent<UpdateTurnReminder>().ToggleText(true);
	}

	/// <summary>
	/// Sorts two totals by digit count: 0 when both are single-digit, 1 when only the first is, 2
	/// when only the second is, and 3 when neither is; for example, (12, 7) gives 2.
	/// </summary>
	public int IsLessThan10(int Num1, int Num2) {
		if (Num1 < 10 && Num2 < 10) {
			return 0;
		} else if (Num1 < 10) {
			return 1;
		} else if (Num2 < 10) {
			return 2;
		} else {
			return 3;
		}
	}
}
