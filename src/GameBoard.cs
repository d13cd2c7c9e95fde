using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using csDelaunay;
using Debug = UnityEngine.Debug;
using Unity.Collections;
using System.Diagnostics;
using System;

//Contains all the logic for the operation of the game.
//Creates the map, handles the dice combat, checks for win/loss conditions
public class GameBoard
{
	private bool isCoroutineExecuting;

	private Region[]        RegionList;
	/// <summary>
	/// Index is the player count, so only counts 2 to 8 are valid; indices 0 and 1 hold 0 regions.
	/// Example: 4 players gives 32 regions and 32 / 4 = 8 regions each.
	/// </summary>
	private int[]           PlayersToNumRegions = { 0, 0, 32, 33, 32, 30, 30, 35, 32 }; //Used to set the number of regions per number of players
																						//2 Player will be set to 32 regions so it is divisible by 2 for equal player dice distribution at the start of the game
	private Site[]          RegionToSiteMap;
	private int             NumPlayers, CurrentPlayer;
	private FloodFill       FloodFillObject = new FloodFill();
	private Dictionary<Vector2f, Site>      Sites;
	private List<Edge>                              Edges;
	private int                                             NumSites;
	private GameObject                              Quad;
	public int      TextureW = 1280; //the width of the playing field
	public int      TextureH = 720;  //the height of the playing field
	private int             DicePerPlayer;
	private string  BattleText;
	private float   Seconds;
	private bool    Victory, Defeat;
	public Sprite[] DiceResultSprites;
	public List<Color>              PlayerColorsAlreadyAssigned;
	/// <summary>
	/// Both color arrays are read from the scene object when the field initializers run.
	/// ShuffleColors and AssignPlayerTeamByColor then swap entries in place, keeping PlayerColors
	/// and PlayerDiceColors in step by index.
	/// </summary>
	private Color[] PlayerDiceColors = GameObject.Find("PublicVariables").GetComponent<PublicVariables>().PlayerDiceColors;
	private Color[] PlayerColors = GameObject.Find("PublicVariables").GetComponent<PublicVariables>().PlayerColors;
	public int LastAttackTotal; //Used to display the dice roll result total
	public int LastDefendTotal;

	//Constructor/Instantiates all the default variables
	public GameBoard(int Players)
	{
		DiceResultSprites = Resources.LoadAll<Sprite>("Sprites/diceroll_spritesheet_border_thick");

		isCoroutineExecuting = false;

		NumPlayers = Players;
		Victory = false;
		Defeat = false;
		// RegionList and RegionToSiteMap are sized from the table, and CreateMap later indexes
		// them by SiteIndex. Culling must therefore leave exactly this many sites, numbered 0 to
		// count - 1.
		RegionList = new Region[PlayersToNumRegions[Players]];
		RegionToSiteMap = new Site[PlayersToNumRegions[Players]];
		CurrentPlayer = 0;
		BattleText = string.Empty;
		// Integer division happens before the doubling. Example: 3 players gives 33 / 3 * 2 = 22
		// dice each, and 5 players gives 30 / 5 * 2 = 12. InitialDistributeDice spends one of
		// these on every owned region first.
		DicePerPlayer = PlayersToNumRegions[Players] / Players * 2;
		Seconds = 2;
		PlayerColorsAlreadyAssigned = new List<Color>();
	}

	//Black outline around selected region
	public void HighlightRegion(Region Region, bool Highlight)
	{

		Texture2D tx = (Texture2D)GameObject.Find("Quad").GetComponent<MeshRenderer>().material.mainTexture;
		Region.SetHighlight(Highlight);

		if (Highlight)
		{
			//if region is highlighted add a subtle transparent gray overlay
			ChangeHighlightMaterialColor(Region.GetRegionId(), new Color(.65f, .65f, .65f, 1f));
		}
		else
		{
			ChangeHighlightMaterialColor(Region.GetRegionId(), new Color(.65f, .65f, .65f, 0f));
		}

		tx.Apply();
	}

	//Black outline around selected region with custom border color choice
	public void HighlightRegion(Region Region, bool Highlight, Color HighlightColor)
	{

		Texture2D tx = (Texture2D)GameObject.Find("Quad").GetComponent<MeshRenderer>().material.mainTexture;
		Region.SetHighlight(Highlight);

		if (Highlight)
		{
			//if region is highlighted add a subtle transparent gray overlay
			ChangeHighlightMaterialColor(Region.GetRegionId(), HighlightColor);
		}
		else
		{
			ChangeHighlightMaterialColor(Region.GetRegionId(), new Color(.65f, .65f, .65f, 0f));
		}

		tx.Apply();
	}

	public void HighlightNeighbors(Region Region, bool Highlight)
	{
		Texture2D tx = (Texture2D)GameObject.Find("Quad").GetComponent<MeshRenderer>().material.mainTexture;
		foreach (Region neighbor in Region.GetNeighbors())
		{
			if (neighbor.GetTeamId() != Region.GetTeamId())
			{
				neighbor.SetHighlight(Highlight);

				if (Highlight)
				{
					ChangeHighlightMaterialColor(neighbor.GetRegionId(), new Color(.65f, .65f, .65f, 1f));
				}
				else
				{
					ChangeHighlightMaterialColor(neighbor.GetRegionId(), new Color(.65f, .65f, .65f, 0f));
				}
			}

		}
		tx.Apply();
	}

	//Getters
	public Color[] GetPlayerColors()
	{
		return PlayerColors;
	}
	public Color[] GetPlayerDiceColors()
	{
		return PlayerDiceColors;
	}
	public Region GetRegion(float x, float y)
	{
		return null;
	}
	//Figure how many dice can be distributed amongst a Teams regions
	public int CalcRefillDice(int Team)
	{
		int count = 0;
		int tempCount;
		foreach (Region region in RegionList)
		{
			//find a sample region in a Team
			if (region.GetTeamId() == Team)
			{
				// Each start region gets a fresh visited list, so a group is walked once from
				// every member it contains.
				List<Region> CheckedList = new List<Region>();
				CheckedList.Add(region);

				//if we are getting a determination from that region that is larger than the previous one choose it
				if ((tempCount = RegionDepth(region, CheckedList)) > count)
				{
					count = tempCount;
				}
			}
		}
		return count;
	}

	/// <summary>
	/// Depth-first count of same-team regions reachable from Region. CheckedList must already hold
	/// Region, or it can be counted twice. Recursion depth grows with the group size.
	/// </summary>
	private int RegionDepth(Region Region, List<Region> CheckedList)
	{
		int RegionsOfTeam = 1;
		foreach (Region neighbor in Region.GetNeighbors())
		{
			//if a neighbor is the same team as the starting/sample region and it has not been checked before - check it
			if (neighbor.GetTeamId() == Region.GetTeamId() && !CheckedList.Contains(neighbor))
			{
				CheckedList.Add(neighbor);
				RegionsOfTeam += RegionDepth(neighbor, CheckedList);
			}
		}
		return RegionsOfTeam;
	}

	/// <summary>
	/// Same walk as RegionDepth, but over sites still in SitesLeft. CullSites_New uses it to check
	/// that the remaining sites form one connected map.
	/// </summary>
	private int AllSiteDepth(Site Site, List<Site> SiteList, List<Site> SitesLeft)
	{
		int SitesOfClump = 1;
		foreach (Site neighbor in Site.GetNeighborSites())
		{
			//if a neighbor is still left and it has not been checked before - check it
			if (!SiteList.Contains(neighbor) && SitesLeft.Contains(neighbor))
			{
				SiteList.Add(neighbor);
				SitesOfClump += AllSiteDepth(neighbor, SiteList, SitesLeft);
			}
		}
		return SitesOfClump;
	}


	//Does the combat between one Region to another
	public bool Attack(Region Attacker, Region Defender)
	{
		string Name = string.Empty; //The GameObject Name
		int a; //Attack Roll result
		int d; //Defend Roll Result
		Texture2D tx = (Texture2D)GameObject.Find("Quad").GetComponent<MeshRenderer>().material.mainTexture;

		// One die cannot attack. The target must be an adjacent region owned by another team;
		// otherwise nothing is rolled or changed.
		if (Attacker.GetNumDice() == 1 || !Attacker.GetNeighbors().Contains(Defender) || Attacker.GetTeamId() == Defender.GetTeamId())
		{
			return false;
		}

		Debug.Log("Attack Called");

		//Clear the dice roll sprites from the Top HUD
		for (int resultIter = 0; resultIter < 8; resultIter++)
		{
			Name = "DiceRollResultA" + resultIter;
			GameObject.Find(Name).GetComponent<SpriteRenderer>().enabled = false;

			Name = "DiceRollResultD" + resultIter;
			GameObject.Find(Name).GetComponent<SpriteRenderer>().enabled = false;
		}

		int countA = 0;
		int countD = 0;

		//Do the Attacker roll
		for (int attackIter = 0; attackIter < Attacker.GetNumDice(); attackIter++)
		{
			// The upper bound is exclusive for ints, so each die rolls 1 to 6. a - 1 then indexes
			// the six face sprites.
			a = UnityEngine.Random.Range(1, 7);
			Debug.Log("AttackRoll" + attackIter + ": " + a);
			countA += a;
			Name = "DiceRollResultA" + attackIter;
			GameObject.Find(Name).GetComponent<SpriteRenderer>().sprite = DiceResultSprites[a - 1];
		}

		//Do the defender roll
		for (int defendIter = 0; defendIter < Defender.GetNumDice(); defendIter++)
		{
			d = UnityEngine.Random.Range(1, 7);
			Debug.Log("DefendRoll" + defendIter + ": " + d);
			countD += d;
			Name = "DiceRollResultD" + defendIter;
			GameObject.Find(Name).GetComponent<SpriteRenderer>().sprite = DiceResultSprites[d - 1];
		}

		//Compare the result and show it in the HUD text
		Debug.Log("Attacker: " + countA + " / Defender: " + countD);

		// The four branches differ only in padding spaces. A single-digit total gets an extra
		// space, so two-digit and one-digit totals line up in the HUD. The red color tag marks the
		// higher total, and a tie is marked red for the defender.
		if (countA < 10 && countD < 10)
		{
			if (countA > countD)
			{
				BattleText = " <color=#DD0000>" + countA + "</color>     " + countD;
			}
			else
			{
				BattleText = " " + countA + "     <color=#DD0000>" + countD + "</color>";
			}
		}
		else if (countA < 10)
		{
			if (countA > countD)
			{
				BattleText = " <color=#DD0000>" + countA + "</color>    " + countD;
			}
			else
			{
				BattleText = " " + countA + "    <color=#DD0000>" + countD + "</color>";
			}
		}
		else if (countD < 10)
		{
			if (countA > countD)
			{
				BattleText = "<color=#DD0000>" + countA + "</color>     " + countD;
			}
			else
			{
				BattleText = countA + "     <color=#DD0000>" + countD + "</color>";
			}
		}
		else
		{
			if (countA > countD)
			{
				BattleText = "<color=#DD0000>" + countA + "</color>    " + countD;
			}
			else
			{
				BattleText = countA + "    <color=#DD0000>" + countD + "</color>";
			}
		}

		LastAttackTotal = countA;
		LastDefendTotal = countD;

		//if the Attacker wins
		if (countA > countD)
		{
			//change the region to the attacker and minus one from the original number of dice and set the attacker to 1
			Defender.SetTeamId(Attacker.GetTeamId());
			// The attacker moves all but one die into the captured region. Example: 5 attacking
			// dice leave 1 behind and put 4 in the captured region.
			Defender.SetNumDice(Attacker.GetNumDice() - 1);
			Attacker.SetNumDice(1);

			//repaint the screen with the areas new color
			//Uses a Flood Fill algorithm to recolor the region
			//Shows the normal border style region highlight in the region color
			TextureExtension.FloodFillBorder(tx, (int)RegionToSiteMap[Defender.GetRegionId()].x, (int)RegionToSiteMap[Defender.GetRegionId()].y, PlayerColors[RegionList[Attacker.GetRegionId()].GetTeamId()], Color.black);
			return true;
		}
		else
		{
			//if Defender wins only change back the number of dice the attacker has to 1
			Attacker.SetNumDice(1);
		}
		return false;
	}

	//Ends the turn and cycles to the next player
	public void EndTurn()
	{
		Debug.Log("End Turn Current Player pre change: " + CurrentPlayer);
		BattleText = string.Empty;
		// The refill goes to the player who is finishing the turn, before CurrentPlayer advances.
		DistributeDice(CurrentPlayer, CalcRefillDice(CurrentPlayer));
		// Player order wraps around. Example: with 4 players, player 3 is followed by 0.
		CurrentPlayer = ++CurrentPlayer % NumPlayers;
		Debug.Log("End Turn CurPlayer post change: " + CurrentPlayer);
	}

	//Get all the regions of a given team. Used mostly for calculations like detemining the number of dice a given
	//Player can have
	public List<Region> GetTeamRegions(int Team)
	{
		var TeamList = new List<Region>();

		foreach (Region region in this.RegionList)
		{
			if (region.GetTeamId() == Team)
			{
				TeamList.Add(region);
			}
		}
		return TeamList;
	}

	public Site[] GetRegionToSiteMap()
	{
		return this.RegionToSiteMap;
	}
	//Victory Condition
	public void SetVictory(bool isVictorious)
	{
		this.Victory = isVictorious;
	}
	//Victory Condition
	public bool GetVictory()
	{
		return this.Victory;
	}
	//Defeat Condition
	public void SetDefeat(bool isDefeated)
	{
		this.Defeat = isDefeated;
	}
	//Defeat Condition
	public bool GetDefeat()
	{
		return this.Defeat;
	}

	//Required to chance player order for every new game so override the same colors won't appear multiple times
	public void ShuffleColors()
	{
		// Fisher–Yates shuffle. j ranges from i to the end, and both color arrays are swapped
		// together so each player's region color and dice color stay paired.
		for (int i = 0; i < this.PlayerColors.Length; ++i)
		{
			Color oldColor = this.PlayerColors[i];
			Color oldDiceColor = this.PlayerDiceColors[i];
			int j = UnityEngine.Random.Range(i, this.PlayerColors.Length);
			this.PlayerColors[i] = this.PlayerColors[j];
			this.PlayerDiceColors[i] = this.PlayerDiceColors[j];
			this.PlayerColors[j] = oldColor;
			this.PlayerDiceColors[j] = oldDiceColor;
		}
	}

	//Chance default colors so one person has their favorite color
	public int AssignPlayerTeamByColor(Color color)
	{
		Debug.Log("AssignPlayerTeamByColor " + color);
		int r;
		for (int i = 0; i < this.PlayerColors.Length; ++i)
		{
			if (this.PlayerColors[i] == color)
			{
				Debug.Log("Color match at i = " + i);
				// The chosen color sits beyond the active player slots, so it is swapped into a
				// random active slot whose color has not been claimed yet. If every active slot is
				// already claimed, the loop never ends.
				if (i >= NumPlayers)
				{
					Color oldColor = this.PlayerColors[i];
					Color oldColorDice = this.PlayerDiceColors[i];
					int count = 0;
					do
					{
						r = UnityEngine.Random.Range(0, NumPlayers);
						Debug.Log("r " + r + " count " + count);
						count++;
					} while (PlayerColorsAlreadyAssigned.Contains(this.PlayerColors[r]));
					PlayerColorsAlreadyAssigned.Add(color);
					this.PlayerColors[i] = this.PlayerColors[r];
					this.PlayerDiceColors[i] = this.PlayerDiceColors[r];
					this.PlayerColors[r] = oldColor;
					this.PlayerDiceColors[r] = oldColorDice;

					return r;
				}
				else
				{
					PlayerColorsAlreadyAssigned.Add(color);
					return i;
				}
			}
		}
		// 0 is also returned when no color matches.
		return 0;
	}

	//Give out all the possible dice to a Teams regions
	private void DistributeDice(int Team, int Dice)
	{
		Debug.Log("Refill Dice: " + Dice);
		List<Region> TeamRegionList = GetTeamRegions(Team);
		int countRegions = TeamRegionList.Count;
		int count = 0;
		// The loop stops when the dice run out or every region has been found full. Full regions
		// are removed from the pool so they are not drawn again, and any leftover dice are
		// discarded.
		while (Dice > 0 && count != countRegions)
		{
			//Take a random region from the team and add a dice unless its already at 8
			//Keep count of how many regions are already 8
			//If that number is equal to the total number of Teams regions we are at maximum dice - stop
			//If not all regions are 8 then choose a random one until we have distributed all possible dice
			Region NewDieRegion = TeamRegionList[UnityEngine.Random.Range(0, TeamRegionList.Count)];
			// 8 is the dice cap per region, matching the 8 roll slots in the HUD.
			if (NewDieRegion.GetNumDice() != 8)
			{
				NewDieRegion.SetNumDice(NewDieRegion.GetNumDice() + 1);
				Dice--;
			}
			else
			{
				count++;
				TeamRegionList.Remove(NewDieRegion);
			}
		}
	}

	//Give out all the possible dice to a Teams regions
	private void InitialDistributeDice(int Team, int Dice)
	{
		List<Region> TeamRegionList = GetTeamRegions(Team);
		int countRegions = TeamRegionList.Count;
		int count = 0;

		//Each region needs at absolute minimum one dice
		for (int i = 0; i < TeamRegionList.Count; ++i)
		{
			TeamRegionList[i].SetNumDice(1);
			Dice--;
		}

		while (Dice > 0 && count != countRegions)
		{
			//Take a random region from the team and add a dice unless its already at 8
			//Keep count of how many regions are already 8
			//If that number is equal to the total number of Teams regions we are at maximum dice - stop
			//If not all regions are 8 then choose a random one until we have distributed all possible dice
			Region NewDieRegion = TeamRegionList[UnityEngine.Random.Range(0, TeamRegionList.Count)];
			if (NewDieRegion.GetNumDice() != 8)
			{
				NewDieRegion.SetNumDice(NewDieRegion.GetNumDice() + 1);
				Dice--;
			}
			else
			{
				count++;
				TeamRegionList.Remove(NewDieRegion);
			}
		}
	}

	//Core Logic to setup the map and all necessary systems
	public void CreateMap()
	{
		this.NumSites = PlayersToNumRegions[NumPlayers];
		var points = CreateRandomPoint();
		//The original Delaunay library culls the sites that have indeterminable edges (nulls, infinites) and replaces them with a new random site. This breaks the symmetry and in order to have an equal number of dice per Player I must
		//make sure there is a correct number of sites for each player count.
		var bounds = new Rectf(0, 0, TextureW, TextureH);
		Debug.Log("Points count " + points.Count);
		// csDelaunay is given twice the needed points. The 5 is its relaxation iteration count,
		// and the bounds match the texture size in pixels.
		var voronoi = new Voronoi(points, bounds, 5);
		this.Sites = voronoi.SitesIndexedByLocation;
		this.Edges = voronoi.Edges;

		InitializeNeighbors();

		//Continue to check if we have a correct number of regions for our player count and whether each region is valid and has enough neighbors
		bool success = false;
		int count = 0;
		// Each pass culls randomly, so it is retried until exactly NumSites connected sites
		// remain. There is no upper limit on retries.
		while (!success)
		{
			Debug.Log("Whilecount " + count);
			success = CullSites_New();
			count++;
		}

		Quad = GameObject.Find("Quad");
		int index = 0;
		Debug.Log("Sites length " + Sites.Count);

		//For every site in our new valid set create a corresponding Region that mirrors the site's index for easier coding
		foreach (KeyValuePair<Vector2f, Site> kv in Sites)
		{
			// SiteIndex was renumbered 0 to NumSites - 1 by the last successful cull, so it can
			// index both arrays directly.
			RegionToSiteMap[kv.Value.SiteIndex] = kv.Value;
			RegionList[kv.Value.SiteIndex] = new Region(kv.Value.SiteIndex);
			index++;
		}

		//Then we switch all the indexes in the Site neighbors list with the index of their corresponding Region. This is so when a Region is chosen that Region has a list of all its neighboring Regions we made earlier.
		//We no longer need sites once they have been converted to Regions.

		LinkNeighborRegions();

		//Create the Regions polygon mesh to highlight selected regions - other rendering is done with Flood Fill algorithm
		CreateRegionHighlightedMesh();

		//Give each county an equal number of distributed dice - Attempts to be a valid distribution that can be give an even distribution across all players.

		for (int i = 0; i < NumPlayers; i++)
		{
			InitialDistributeDice(i, DicePerPlayer);
		}
	}

	//Create the sites for a new map
	private void InitializeNeighbors()
	{
		foreach (KeyValuePair<Vector2f, Site> kv in Sites)
		{
			kv.Value.NeighborSites();
		}
	}

	//Find out what the neighbors are for each Site
	//That way we can link future regions choices to all their available neighboring Regions
	private void LinkNeighborRegions()
	{
		for (int i = 0; i < RegionList.Length; i++)
		{
			// Teams are dealt in rotation by region id. Example: 4 players give region 6 to team
			// 2, and each team gets the same count because the table values divide evenly.
			RegionList[i].SetTeamId(RegionList[i].GetRegionId() % NumPlayers); //The initial assignment of which player gets what color is really arbitrary and created mostly because it needed to be done a certain way according to the server design
			foreach (Site neighbor in RegionToSiteMap[i].GetNeighborSites())
			{
				// Neighbor lists were pruned to surviving sites during the cull, so every
				// SiteIndex here is in range.
				RegionList[i].AddNeighbor(RegionList[neighbor.SiteIndex]);
			}
		}
	}

	//Two times the points are required to prevent missing edges. Yes it creates an abundance of culled (invalid) sites but that can be fixed with relaxation algorithms
	private List<Vector2f> CreateRandomPoint()
	{
		var points = new List<Vector2f>();
		// Twice NumSites points are placed, leaving a surplus for the culling step to remove.
		for (var i = 0; i < 2 * NumSites; i++)
		{
			points.Add(new Vector2f(UnityEngine.Random.Range(0, TextureW), UnityEngine.Random.Range(0, TextureH)));
		}

		return points;
	}

	//If we have too many sites then cull them so we have a minimum amount
	private void CullSites()
	{
		List<Vector2f> cull = new List<Vector2f>();
		int ItCount = 0;

		foreach (KeyValuePair<Vector2f, Site> kv in Sites)
		{
			cull.Add(kv.Key);
			if ((this.Sites.Count - cull.Count) <= this.NumSites)
			{
				break;
			}
			ItCount++;
		}

		//cull all site keys
		foreach (Vector2f val in cull)
		{
			Sites.Remove(val);
		}
	}

	//If we have too many sites then randomly cull them so we have a minimum amount
	private void CullSites_old()
	{
		List<Vector2f> cull = new List<Vector2f>();
		int ItCount = 0;
		int AccurateCount = Sites.Count - cull.Count;

		//Check if the site is 1) Outside our boundaries 2) We won't have an accurate number of sites 3) Single vertex so we cull that instead because in the same area
		//Possibly too close to a another site causing an indeterminate line (may not exceed boundaries)
		foreach (KeyValuePair<Vector2f, Site> kv in Sites)
		{
			//This site is already marked for culling so skip it
			if (cull.Contains(kv.Key))
			{
				continue;
			}
			foreach (Edge edge in kv.Value.Edges)
			{
				//The null vertex straggler is causing problems for the join vertex links. 9 is the site with the null clipped ends. This creates a triangle in the outside region oddly enough.
				if (edge.ClippedEnds == null || edge.LeftVertex == null || edge.LeftVertex.x < 0 || edge.LeftVertex.x >= TextureW || edge.LeftVertex.y < 0 || edge.LeftVertex.y >= TextureH || edge.RightVertex == null || edge.RightVertex.x < 0 || edge.RightVertex.x >= TextureW || edge.RightVertex.y < 0 || edge.RightVertex.y >= TextureH)
				{
					if (!cull.Contains(kv.Key))
					{
						cull.Add(kv.Key);
						break;
					}
				}
			}
			if ((this.Sites.Count - cull.Count) <= this.NumSites)
			{
				break;
			}
		}

		//Another way in. I found out in the case that once we ensure edges have a correct number of sites didn't add to any less than the number of edge on the site itself
		//thereby creating a site without any points at all to form to an outside region and none of the neighbors have points on that side either to form a partial region that way
		foreach (KeyValuePair<Vector2f, Site> kv in Sites)
		{
			//This site is already marked for culling so skip it
			if (cull.Contains(kv.Key))
			{
				continue;
			}
			foreach (Site neighbor in kv.Value.GetNeighborSites())
			{
				foreach (Edge edge in neighbor.Edges)
				{
					if (edge.ClippedEnds == null && !cull.Contains(kv.Key))
					{
						cull.Add(kv.Key);
						break;
					}
				}
			}
			if ((this.Sites.Count - cull.Count) <= this.NumSites)
			{
				break;
			}
			ItCount++;
		}

		//cull all site keys
		foreach (Vector2f val in cull)
		{
			Sites.Remove(val);
		}

		//Now we need to clean up the sites by removing the deleted sites
		List<Site> sitesList = new List<Site>();
		foreach (KeyValuePair<Vector2f, Site> kv in Sites)
		{
			sitesList.Add(kv.Value);
		}

		Site.SortSites(sitesList);
		//iterate over left sites and remove the removed site from their neighbor list then clean it up
		foreach (Site site in sitesList)
		{
			List<int> indexToRemove = new List<int>();
			//Get the index of the neighbor
			for (int i = 0; i < site.GetNeighborSites().Count; i++)
			{
				if (!sitesList.Contains(site.GetNeighborSites()[i]))
					indexToRemove.Add(i);
			}

			//remove that neighbors index
			foreach (int i in indexToRemove)
			{
				site.GetNeighborSites()[i] = null;
			}

			for (int i = 0; i < site.GetNeighborSites().Count; i++)
			{
				if (site.GetNeighborSites()[i] == null)
				{
					site.GetNeighborSites().RemoveAt(i);
					i--;
				}
			}
		}

		int index = 0;
		//Before we add all the sites change the index to match the array so we don't have have random access issues later
		foreach (Site site in sitesList)
		{
			site.SiteIndex = index;
			index++;
		}
	}

	//Checks the sites to see if there are any too close or with infinity or null values
	//Removes automatically and section is not exactly refactored
	private bool CullSites_New()
	{
		List<Vector2f> cull = new List<Vector2f>();
		int ItCount = 0;
		float distance = 0;
		int NumToRandRemove = 3;
		Debug.Log("RandNumToRemove " + NumToRandRemove);
		int AccurateCount = Sites.Count - cull.Count;

		//Check if the site is 1) Outside our boundaries 2) We won't have an accurate number of sites 3) Single vertex so we cull that instead because in the same area
		//Possibly too close to a another site causing an indeterminate line (may not exceed boundaries)
		foreach (KeyValuePair<Vector2f, Site> kv in Sites)
		{
			Debug.Log(kv.Key);
			//This site is already marked for culling so skip it
			if (cull.Contains(kv.Key))
			{
				continue;
			}
			foreach (Edge edge in kv.Value.Edges)
			{
				//The null vertex straggler is causing problems for the join vertex links. 9 is the site with the null clipped ends. This creates a triangle in the outside region oddly enough.
				if (edge.ClippedEnds == null || edge.LeftVertex == null || edge.LeftVertex.x < 0 || edge.LeftVertex.x >= TextureW || edge.LeftVertex.y < 0 || edge.LeftVertex.y >= TextureH || edge.RightVertex == null || edge.RightVertex.x < 0 || edge.RightVertex.x >= TextureW || edge.RightVertex.y < 0 || edge.RightVertex.y >= TextureH)
				{
					if (!cull.Contains(kv.Key))
					{
						cull.Add(kv.Key);
						break;
					}
				}
			}
			if ((this.Sites.Count - cull.Count) <= this.NumSites)
			{
				break;
			}
		}
		foreach (KeyValuePair<Vector2f, Site> kv in Sites)
		{
			if ((Sites.Count - cull.Count) <= NumSites)
			{
				break;
			}
			//This site is already marked for culling so skip it
			if (cull.Contains(kv.Key))
			{
				continue;
			}

			Debug.Log("Sites - ItR: " + (Sites.Count - cull.Count));
			//Randomized removal to get rid of neighboring sites too close to one another
			//center for maximum effect
			distance = Mathf.Sqrt(Mathf.Abs(kv.Key.x - TextureW / 2) + Mathf.Abs(kv.Key.y - TextureH / 2));
			float prob = (float)(1 / (.5 * distance + 1.5));
			Debug.Log("DistanceCheck: " + prob);
			float r = UnityEngine.Random.Range(0f, 1f);
			Debug.Log("RRange " + r);
			if (r < prob && !cull.Contains(kv.Key))
			{
				Debug.Log("Removed by distance " + kv.Key);
				cull.Add(kv.Key);
			}
		}

		//Another way in. I found out in the case that once we ensure edges have a correct number of sites didn't add to any less than the number of edge on the site itself
		//thereby creating a site without any points at all to form to an outside region and none of the neighbors have points on that side either to form a partial region that way
		foreach (KeyValuePair<Vector2f, Site> kv in Sites)
		{
			if (Sites.Count - cull.Count <= NumSites)
			{
				break;
			}
			//This site is already marked for culling so skip it
			if (cull.Contains(kv.Key))
			{
				continue;
			}
			foreach (Site neighbor in kv.Value.GetNeighborSites())
			{
				foreach (Edge edge in neighbor.Edges)
				{
					if (edge.ClippedEnds == null && !cull.Contains(kv.Key))
					{
						cull.Add(kv.Key);
						break;
					}
				}
			}
			ItCount++;
		}

		//Need to get a valid random site to test for leftover sites so we don't need to check everything
		List<Site> SitesOfClump = new List<Site>();
		List<Site> SitesLeft = new List<Site>();

		// The first surviving site seeds the connectivity check. RandomSite is null if every site
		// was culled.
		Site RandomSite = null;
		foreach (KeyValuePair<Vector2f, Site> kv in Sites)
		{
			if (!cull.Contains(kv.Key))
			{
				RandomSite = kv.Value;
				break;
			}
		}

		foreach (KeyValuePair<Vector2f, Site> kv in Sites)
		{
			if (!cull.Contains(kv.Key))
			{
				SitesLeft.Add(kv.Value);
			}
		}
		//Add random site then recursive check for neighbors left in valid region count and see if it matches the total minus culled ones
		SitesOfClump.Add(RandomSite);
		int SiteDepth = AllSiteDepth(RandomSite, SitesOfClump, SitesLeft);

		Debug.Log("SiteDepth " + SiteDepth);

		// The map is rejected, before any site is removed, unless the surviving sites form one
		// connected clump of exactly NumSites. CreateMap then retries on the same site set.
		if (SiteDepth != NumSites)
		{
			Debug.Log("Incorrect Site Depth");
			return false;
		}

		//cull all site keys
		foreach (Vector2f val in cull)
		{
			Sites.Remove(val);
		}

		//Now we need to clean up the sites by removing the deleted sites
		List<Site> sitesList2 = new List<Site>();
		foreach (KeyValuePair<Vector2f, Site> kv in Sites)
		{
			sitesList2.Add(kv.Value);
		}

		Site.SortSites(sitesList2);

		//iterate over left sites and remove the removed site from their neighbor list then clean it up
		foreach (Site site in sitesList2)
		{
			List<int> indexToRemove = new List<int>();
			//Get the index of the neighbor
			for (int i = 0; i < site.GetNeighborSites().Count; i++)
			{
				if (!sitesList2.Contains(site.GetNeighborSites()[i]))
					indexToRemove.Add(i);
			}

			//remove that neighbors index
			foreach (int i in indexToRemove)
			{
				site.GetNeighborSites()[i] = null;
			}

			for (int i = 0; i < site.GetNeighborSites().Count; i++)
			{
				if (site.GetNeighborSites()[i] == null)
				{
					site.GetNeighborSites().RemoveAt(i);
					// Step back after RemoveAt so the element that slid into slot i is also
					// checked.
					i--;
				}
			}
		}

		int index = 0;
		//Before we add all the sites change the index to match the array so we don't have have random access issues later
		foreach (Site site in sitesList2)
		{
			site.SiteIndex = index;
			index++;
		}

		return true;
	}

	public void CreateRegionHighlightedMesh()
	{

		List<Vertex> VertexList;

		//iteratethrough every single Region create a mesh of its edges
		for (int RegionIter = 0; RegionIter < RegionToSiteMap.Length; RegionIter++)
		{
			VertexList = new List<Vertex>();
			foreach (Edge edge in RegionToSiteMap[RegionIter].Edges)
			{
				float Angle;
				if (!VertexList.Contains(edge.LeftVertex))
				{
					// Each vertex's angle around the site center is stored so that
					// Vertex.CompareTo can order the polygon corners.
					Angle = Mathf.Atan2(edge.LeftVertex.y - RegionToSiteMap[RegionIter].y, edge.LeftVertex.x - RegionToSiteMap[RegionIter].x);
					edge.LeftVertex.AngleFromCenter = Angle;
					VertexList.Add(edge.LeftVertex);
				}
				if (!VertexList.Contains(edge.RightVertex))
				{
					Angle = Mathf.Atan2(edge.RightVertex.y - RegionToSiteMap[RegionIter].y, edge.RightVertex.x - RegionToSiteMap[RegionIter].x);
					edge.RightVertex.AngleFromCenter = Angle;
					VertexList.Add(edge.RightVertex);
				}
			}
			//With a region created we are ready to make the mesh but the vertex clipped list is not properly in order for the mesh vertex list
			//Therefore we'll sort the clipped vertex list (I'm calling it a vertex list) to be in the proper order from least to greatest corresponding to the positions and angles
			//then combinethe points together
			VertexList.Sort((v1, v2) =>
			{
				return v1.CompareTo(v2);
			});
			Vector3[] vertices = new Vector3[VertexList.Count];
			for (int i = 0; i < VertexList.Count; i++)
			{
				// Maps texture pixels into Quad local space, centering on the texture and scaling
				// by the quad size. The +0.25 shift and z of -0.1 match the line positions in
				// RenderAll.
				vertices[i] = new Vector3((VertexList[i].x - (TextureW / 2)) / (TextureW / GameObject.Find("Quad").transform.localScale.x), (VertexList[i].y - TextureH / 2) / (TextureH / GameObject.Find("Quad").transform.localScale.y) + 0.25f, -0.1f);
			}

			Vector2[] uvs = new Vector2[VertexList.Count];
			for (int i = 0; i < VertexList.Count; i++)
			{
				if (i % 2 == 0)
				{
					uvs[i] = new Vector2(0.0f, 0.0f);
				}
				else
				{
					uvs[i] = new Vector2(1.0f, 1.0f);
				}
			}

			// Fan triangulation from vertex 0: corners 0,1,2 then 0,2,3 and so on, giving n - 2
			// triangles. This relies on the region polygon being convex and sorted by angle.
			int[] triangles = new int[3 * (VertexList.Count - 2)];
			int index = 0;
			int index2, index3;
			index2 = 1;
			index3 = 2;
			for (int i = 0; i < 3 * (VertexList.Count - 2); i += 3)
			{
				triangles[i] = index;
				triangles[i + 1] = index2;
				triangles[i + 2] = index3;
				index2++;
				index3++;
			}

			GameObject go = new GameObject();
			// The two-digit suffix must match the name built in ChangeHighlightMaterialColor, or
			// GameObject.Find returns null.
			go.name = "RegionHighlightedMesh" + RegionIter.ToString("00");
			go.transform.parent = GameObject.Find("Quad").transform;
			MeshFilter mf = go.AddComponent<MeshFilter>();
			MeshRenderer mr = go.AddComponent<MeshRenderer>();

			Mesh mesh = new Mesh();
			mesh.vertices = vertices;
			mesh.uv = uvs;
			mesh.triangles = triangles;
			mesh.name = "Mesh" + RegionIter;

			mr.material = new Material(Shader.Find("GUI/Text Shader"));
			// Each mesh starts fully transparent. Highlighting raises only the alpha of this
			// color.
			mr.material.SetColor("_Color", new Color(.65f, .65f, .65f, 0f));

			mf.mesh = mesh;
		}
	}

	//Changes the border highlight of a region by changing the corresponding index matching mesh
	public void ChangeHighlightMaterialColor(int RegionNum, Color HighlightColor)
	{
		Stopwatch stopWatch = new Stopwatch();
		stopWatch.Start();
		string name = "RegionHighlightedMesh" + RegionNum.ToString("00");
		GameObject.Find(name).GetComponent<MeshRenderer>().material.SetColor("_Color", HighlightColor);
		stopWatch.Stop();
		Debug.Log(string.Format("ChangeHighlightMaterialColor took {0} ms to complete", stopWatch.ElapsedMilliseconds));
	}

	//Creates all the dice numbers on the map
	public void InstantiateDiceSprites()
	{
		for (int i = 0; i < RegionList.Length; i++)
		{
			GameObject DiceSprite;
			DiceSprite = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/NumDiceSprite"), GameObject.Find("Quad").transform);
			DiceSprite.transform.name = "NumDiceSprite" + i.ToString("00");
			float aspect = (float)Screen.width / (float)Screen.height;
			// On screens narrower than 16:9, the sprite's x scale grows a little to offset the
			// stretch.
			if (aspect < (16f / 9f))
			{
				DiceSprite.transform.localScale = new Vector3(.03f + (1.6f - aspect) / 100, .055f, 1.0f);
			}
			else
			{
				DiceSprite.transform.localScale = new Vector3(.03f, .055f, 1.0f);
			}
			DiceSprite.transform.localPosition = new Vector3(RegionToSiteMap[i].x / TextureW - .5f, RegionToSiteMap[i].y / TextureH - .5f, -.3f);
		}
	}

	//Creates the refill buttons
	public void InstantiateRefillSprites()
	{
		GameObject.Find("PublicVariables").GetComponent<PublicVariables>().PlayersLeft = NumPlayers;
		// Refill buttons are 80 units apart, and h centers the stack vertically in the bar.
		int h = ((int)GameObject.Find("RefillDiceBar").GetComponent<RectTransform>().rect.height - 80 * NumPlayers) / 2;
		for (int i = 0; i < NumPlayers; i++)
		{
			GameObject RefillP = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Refill"), GameObject.Find("RefillDiceBar").transform);
			RefillP.transform.name = "RefillP" + i;
			RefillP.transform.localPosition = new Vector3(RefillP.transform.localPosition.x,
			GameObject.Find("RefillDiceBar").GetComponent<RectTransform>().rect.height / 2 - h - 80 * (i), 0);
			ColorBlock buttonColors = RefillP.GetComponent<Button>().colors;
			buttonColors.highlightedColor = PlayerColors[i];
			buttonColors.normalColor = PlayerColors[i];
			buttonColors.pressedColor = PlayerColors[i];
			RefillP.GetComponent<Button>().colors = buttonColors;

			Debug.Log(RefillP.transform.name);
		}
	}

	public void RepositionRefillSprites()
	{
		int PlayersLeft = GameObject.Find("PublicVariables").GetComponent<PublicVariables>().PlayersLeft;
		int h = ((int)GameObject.Find("RefillDiceBar").GetComponent<RectTransform>().rect.height - 80 * PlayersLeft) / 2;
		for (int i = 0; i < PlayersLeft; i++)
		{
			if (GameObject.Find("RefillP" + GameObject.Find("PublicVariables").GetComponent<PublicVariables>().PlayersLeftList[i]) == null)
			{
				Debug.Log("RefillP Object is null");
			}
			else if (GameObject.Find("RefillP" + GameObject.Find("PublicVariables").GetComponent<PublicVariables>().PlayersLeftList[i]).transform == null)
			{
				Debug.Log("RefillP transform is null");
			}
			GameObject.Find("RefillP" + GameObject.Find("PublicVariables").GetComponent<PublicVariables>().PlayersLeftList[i]).transform.localPosition = new Vector3(GameObject.Find("RefillP" + GameObject.Find("PublicVariables").GetComponent<PublicVariables>().PlayersLeftList[i]).transform.localPosition.x,
			GameObject.Find("RefillDiceBar").GetComponent<RectTransform>().rect.height / 2 - h - 80 * (i), 0);
		}
	}

	//Regulates the dice roll animation
	public void InitializeDiceRollSprites()
	{
		for (int i = 0; i < 8; i++)
		{
			string name = "DiceRollAttacker" + i;
			string nameRes = "DiceRollResultA" + i;
			Animator anim = GameObject.Find(name).GetComponent<Animator>();
			GameObject.Find(nameRes).GetComponent<SpriteRenderer>().enabled = false;
			GameObject.Find(name).GetComponent<SpriteRenderer>().enabled = false;

			name = "DiceRollDefender" + i;
			nameRes = "DiceRollResultD" + i;
			anim = GameObject.Find(name).GetComponent<Animator>();
			GameObject.Find(nameRes).GetComponent<SpriteRenderer>().enabled = false;
			GameObject.Find(name).GetComponent<SpriteRenderer>().enabled = false;
		}
	}

	public int GetCurrentPlayer()
	{
		return CurrentPlayer;
	}

	public void SetCurrentPlayer(int Player)
	{
		CurrentPlayer = Player;
	}

	public string GetBattleText()
	{
		return BattleText;
	}

	public void SetBattleText(string Text)
	{
		BattleText = Text;
	}

	public Region[] GetRegionList()
	{
		return RegionList;
	}

	//Render everything with the Flood Fill algorithm along with the select|unselect border used to show the available link region choices
	public void RenderAll()
	{
		var Tex = new Texture2D(TextureW, TextureH);
		NativeArray<Color32> Data = Tex.GetRawTextureData<Color32>();
		// Regions are filled over transparent white, so the flood fill has a uniform background to
		// replace.
		Color32 colorToFill = new Color32(255, 255, 255, 0);
		int dataCount = 0;

		//Clear the image array to white
		for (int i = 0; i < Tex.height; i++)
		{
			for (int j = 0; j < Tex.width; j++)
			{
				Data[dataCount++] = colorToFill;
			}
		}

		//Loop through every key and link up the edges - overflow issues with the non-overflow fix
		//Save regions for highlighting
		var count = 0;

		foreach (KeyValuePair<Vector2f, Site> kv in Sites)
		{
			foreach (Edge edge in kv.Value.Edges)
			{
				// Edges without clipped ends cannot be drawn, so they are skipped.
				if (edge.ClippedEnds == null) continue;
				DrawLine(edge.ClippedEnds[LR.LEFT], edge.ClippedEnds[LR.RIGHT], Tex, Color.black);
				DrawLineWithRenderer(new Vector3((edge.ClippedEnds[LR.LEFT].x - (TextureW / 2)) / (TextureW / GameObject.Find("Quad").transform.localScale.x),
					(edge.ClippedEnds[LR.LEFT].y - TextureH / 2) / (TextureH / GameObject.Find("Quad").transform.localScale.y) + 0.25f, -0.2f),
					new Vector3((edge.ClippedEnds[LR.RIGHT].x - (TextureW / 2)) / (TextureW / GameObject.Find("Quad").transform.localScale.x),
					(edge.ClippedEnds[LR.RIGHT].y - TextureH / 2) / (TextureH / GameObject.Find("Quad").transform.localScale.y) + 0.25f, -0.2f), new Color(.1f, .1f, .1f), count);
				count++;
			}

			//Color the region by the number of the player
			TextureExtension.FloodFillArea(Tex, (int)kv.Key.x, (int)kv.Key.y, PlayerColors[RegionList[kv.Value.SiteIndex].GetTeamId()]);
		}
		Tex.Apply();

		Quad.GetComponent<MeshRenderer>().material.mainTexture = Tex;
		Quad.GetComponent<MeshRenderer>().material.shader = Shader.Find("Sprites/Default");
	}

	//Line algorithm that creates distinct lines from point1 to point2
	public void DrawLine(Vector2f p0, Vector2f p1, Texture2D tx, Color c, int offset = 0)
	{
		int x0 = (int)p0.x;
		int y0 = (int)p0.y;
		int x1 = (int)p1.x;
		int y1 = (int)p1.y;

		int dx = Mathf.Abs(x1 - x0);
		int dy = Mathf.Abs(y1 - y0);

		int sx = (x0 < x1) ? 1 : -1;
		int sy = (y0 < y1) ? 1 : -1;

		// Bresenham integer line. It plots every pixel from p0 to p1 inclusive, in any direction.
		int err = dx - dy;

		while (true)
		{
			tx.SetPixel(x0 + offset, y0 + offset, c);

			if (x0 == x1 && y0 == y1) break;
			int e2 = 2 * err;
			if (e2 > -dy)
			{
				err -= dy;
				x0 += sx;
			}

			if (e2 < dx)
			{
				err += dx;
				y0 += sy;
			}
		}
	}

	private void DrawLineWithRenderer(List<Vector3> EdgePoints, Color color, int count, float duration = 2f)
	{
		GameObject myLine = new GameObject();
		myLine.transform.parent = GameObject.Find("Quad").transform;
		myLine.transform.name = "RegionLines" + count;
		myLine.transform.position = EdgePoints[0];
		myLine.AddComponent<LineRenderer>();
		LineRenderer lr = myLine.GetComponent<LineRenderer>();
		lr.material = new Material(Shader.Find("Particles/Alpha Blended Premultiply"));
		lr.startColor = color;
		lr.endColor = color;
		lr.startWidth = .05f;
		lr.endWidth = .05f;
		lr.positionCount = EdgePoints.Count;

		for (int i = 0; i < EdgePoints.Count; i++)
		{
			Debug.Log("LR " + i + ": " + EdgePoints[i]);
			lr.SetPosition(i, EdgePoints[i]);
		}

		lr.numCapVertices = 20;
		lr.numCornerVertices = 20;
		lr.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		lr.receiveShadows = false;
	}

	private void DrawLineWithRenderer(Vector3 start, Vector3 end, Color color, int count, float duration = 2f)
	{
		GameObject myLine = new GameObject();
		myLine.transform.parent = GameObject.Find("Quad").transform;
		myLine.transform.name = "RegionLines" + count;
		myLine.transform.position = start;
		myLine.AddComponent<LineRenderer>();
		LineRenderer lr = myLine.GetComponent<LineRenderer>();
		lr.material = new Material(Shader.Find("Sprites/Default"));
		lr.startColor = color;
		lr.endColor = color;
		lr.startWidth = .045f;
		lr.endWidth = .045f;
		lr.SetPosition(0, start);
		lr.SetPosition(1, end);
		lr.numCapVertices = 20;
		lr.numCornerVertices = 20;
		lr.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		lr.receiveShadows = false;
	}

	//Checks whether a point lies inside a polygon
	public bool IsPointInPolygon(List<Vertex> polygon, Vector2f testPoint)
	{
		bool isInside = false;
		for (int i = 0, j = polygon.Count - 1; i < polygon.Count; j = i++)
		{
			// Ray-casting parity test. Each polygon edge that crosses the horizontal line through
			// testPoint to its left toggles the result. The half-open y test keeps a shared vertex
			// from being counted twice.
			if (((polygon[i].y < testPoint.y && polygon[j].y >= testPoint.y) || (polygon[j].y < testPoint.y && polygon[i].y >= testPoint.y)) && (polygon[i].x + (testPoint.y - polygon[i].y) / (polygon[j].y - polygon[i].y) * (polygon[j].x - polygon[i].x) < testPoint.x))
				isInside = !isInside;
		}
		return isInside;
	}

	//Check to see if there's a win or defeat
	public void CheckWinLoseConditions()
	{
		//First check if we have all the regions on the map
		if (GetTeamRegions(CurrentPlayer).Count == NumSites && GameObject.Find("Quad").GetComponent<MainLoop>().PlayerTeams.Contains(CurrentPlayer) && !GameObject.Find("Quad").GetComponent<MainLoop>().PlayerAttackOngoing)
		{
			Victory = true;
			UnityEngine.Debug.Log("Victory for Player " + CurrentPlayer + "!");
		}
		else
		{
			//If there's only one player left on the server
			if (GameObject.Find("Quad").GetComponent<MainLoop>().PlayerTeams.Count == 1 && GetTeamRegions(GameObject.Find("Quad").GetComponent<MainLoop>().PlayerTeams[0]).Count == 0)
			{
				Defeat = true;
				UnityEngine.Debug.Log("Player " + CurrentPlayer + " has been defeated!");
			}
			else
			{
				if (!GameObject.Find("Quad").GetComponent<MainLoop>().PlayerAttackOngoing)
				{
					for (int i = 0; i < GameObject.Find("Quad").GetComponent<MainLoop>().PlayerTeams.Count; i++)
					{
						if (GetTeamRegions(GameObject.Find("Quad").GetComponent<MainLoop>().PlayerTeams[i]).Count == 0)
						{
							// Removing inside a forward loop skips the next team in this pass. Any
							// team skipped this way is caught on a later call.
							GameObject.Find("Quad").GetComponent<MainLoop>().PlayerTeams.RemoveAt(i);
							GameObject.Find("EndScreen").GetComponent<DisplayEndScreenPopup>().GetComponent<AudioSource>().PlayOneShot(GameObject.Find("EndScreen").GetComponent<DisplayEndScreenPopup>().DefeatSound);
							UnityEngine.Debug.Log("Player " + CurrentPlayer + " has been defeated!");
						}
					}
				}
			}
		}
	}

	public void DoAITurn(int AIPlayer)
	{
		foreach (Region region in GetTeamRegions(AIPlayer))
		{
			if (region.GetNumDice() > 1)
			{
				AIAttack(region);
			}
		}
		EndTurn();
	}

	public void AIAttack(Region Attacker)
	{
		if (Attacker.GetNumDice() == 1)
		{
			return;
		}
		List<Region> neighborRegions = Attacker.GetNeighbors();
		foreach (Region Neighbor in neighborRegions)
		{
			if (Neighbor.GetTeamId() != Attacker.GetTeamId())
			{
				if (Attacker.GetNumDice() >= Neighbor.GetNumDice())
				{
					// A successful capture attacks on from the captured region at once, so the chain
					// ends before DoAITurn calls EndTurn.
					if (Attack(Attacker, Neighbor))
					{
						UnityEngine.Debug.Log("Neighbor = " + Neighbor.GetRegionId());
						AIAttack(Neighbor);
					}
				}
			}
		}
	}

	public void DoAITurnNonRecursive(int AIPlayer)
	{
		List<Region> ListOfRegionsToCheck;

		ListOfRegionsToCheck = GetTeamRegions(AIPlayer);

		int i = 0;
		while (i < ListOfRegionsToCheck.Count)
		{
			Debug.Log("i prewait: " + i);

			Debug.Log("i: " + i);
			if (ListOfRegionsToCheck[i].GetNumDice() > 1)
			{
				List<Region> neighborRegions = ListOfRegionsToCheck[i].GetNeighbors();
				foreach (Region Neighbor in neighborRegions)
				{
					if (Neighbor.GetTeamId() != ListOfRegionsToCheck[i].GetTeamId())
					{
						if (ListOfRegionsToCheck[i].GetNumDice() >= Neighbor.GetNumDice())
						{
							if (Attack(ListOfRegionsToCheck[i], Neighbor))
							{
								// The captured region is inserted just after the current one, so
								// it attacks next in this same pass.
								ListOfRegionsToCheck.Insert(i + 1, Neighbor);

								Debug.Log("Inserting neighbor at " + (i + 1));
								break;
							}
						}
					}
				}
			}

			i++;
		}

		EndTurn();
	}

	public void AIAttackNonRecursive(Region Attacker)
	{
	}

	private IEnumerator DoAITurnNRWithDelay()
	{
		List<Region> RegionsToCheck;
		Debug.Log("CurrentPlayer " + CurrentPlayer);
		RegionsToCheck = GetTeamRegions(CurrentPlayer);

		for (int i = 0; i < RegionsToCheck.Count; i++)
		{
			Debug.Log("i prewait: " + i);

			Debug.Log("i: " + i);
			if (RegionsToCheck[i].GetNumDice() > 1)
			{
				List<Region> neighborRegions = RegionsToCheck[i].GetNeighbors();
				foreach (Region Neighbor in neighborRegions)
				{
					if (Neighbor.GetTeamId() != RegionsToCheck[i].GetTeamId())
					{
						if (RegionsToCheck[i].GetNumDice() >= Neighbor.GetNumDice())
						{
							if (Attack(RegionsToCheck[i], Neighbor))
							{
								RegionsToCheck.Insert(i + 1, Neighbor);

								Debug.Log("Inserting neighbor at " + (i + 1));
								break;
							}
						}
					}
				}
			}

			//wait for two seconds for AI time delay
			yield return new WaitForSeconds(2f);

		}
	}
}
