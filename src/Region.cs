/*
 * Models one map region as a plain object, not a component: an id, owning team, highlight flag,
 * dice count and neighbor list. GetNeighbors hands out the list itself, so callers that change it
 * change this region's adjacency, and AddNeighbor links in one direction only.
 */
using System.Collections.Generic;
using UnityEngine;

public class Region 
{
    private int RegionId;
    /// <summary>
    /// The constructor never sets this, so it stays 0 until SetTeamId is called.
    /// </summary>
    private int TeamId;
    private bool Highlight;
    private List<Region> Neighbors;
    private int NumDice;

    public Region(int Id)
    {
        this.RegionId = Id;
        this.Neighbors = new List<Region>();
        this.NumDice = 0;
        this.Highlight = false;
    }

    // GETTERS
    public int GetRegionId()
    {
        return this.RegionId;
    }

    public int GetTeamId()
    {
        return this.TeamId;
    }

    public bool IsHighlighted()
    {
        return this.Highlight;
    }

    public int GetNumDice()
    {
        return this.NumDice;
    }

    public List<Region> GetNeighbors()
    {
        return this.Neighbors;
    }

    // SETTERS
    public void SetTeamId(int Team)
    {
        this.TeamId = Team;
    }

    public void SetHighlight(bool IsHighlighted)
    {
        this.Highlight = IsHighlighted;
    }

    public void SetNumDice(int Dice)
    {
        this.NumDice = Dice;
    }

    // FUNCTIONS
    public void AddNeighbor(Region Neighbor)
    {
        this.Neighbors.Add(Neighbor);
    }
}
