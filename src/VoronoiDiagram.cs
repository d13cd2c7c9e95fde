/*
 * Scatters random points over a 1200 by 800 area, builds a csDelaunay Voronoi diagram from them,
 * and paints it into a texture shown on this object's MeshRenderer. Start fills the sites and
 * edges fields before calling DisplayVoronoiDiagram, which reads both. Each site is marked with a
 * red pixel and its neighbours are logged. Each clipped edge is drawn in black with DrawLine.
 */
using UnityEngine;
using System.Collections.Generic;
using csDelaunay;

public class VoronoiDiagram : MonoBehaviour
{
    Dictionary<Vector2f, Site> sites;
    List<Edge> edges;
    public int polygonNumber = 200;
    
    // Start is called before the first frame update
    void Start()
    {
        // Overrides any inspector value, so 150 points are always generated.
        polygonNumber = 150;
        List<Vector2f> points = CreateRandomPoint();

        Rectf rectf = new Rectf(0, 0, 1200, 800);
        Voronoi voronoi = new Voronoi(points, rectf, 5);
        sites = voronoi.SitesIndexedByLocation;
        edges = voronoi.Edges;
        DisplayVoronoiDiagram();
    }

    List<Vector2f> CreateRandomPoint()
    {
        var points = new List<Vector2f>();
        for (int i = 0; i < polygonNumber; i++)
        {
            // The integer overload of Random.Range excludes its maximum, so x falls in 0 to 1199
            // and y in 0 to 799, inside the texture.
            points.Add(new Vector2f(Random.Range(0, 1200), Random.Range(0, 800)));
        }
        return points;
    }


    void DisplayVoronoiDiagram()
    {
        var tx = new Texture2D(1200, 800);
        tx.FloodFillArea(128, 128, Color.white);
        
        foreach (KeyValuePair<Vector2f, Site> kv in sites)
        {
            tx.SetPixel((int)kv.Key.x, (int)kv.Key.y, Color.red);

            Debug.Log("(" + (int)kv.Key.x + ", " + (int)kv.Key.y + ") " + kv.Value);
            int j = 0;
            foreach (var item in kv.Value.GetNeighborSites())
            {
                Debug.Log($"Neighbor {j}: {item.Coord}");
                j++;
            }
            
        }

        foreach (var edge in edges)
        {
            // Edges without clipped ends have no segment to draw here.
            if (edge.ClippedEnds == null) continue;

            DrawLine(edge.ClippedEnds[LR.LEFT], edge.ClippedEnds[LR.RIGHT], tx, Color.black);
        }

        // SetPixel only changes the CPU copy; without Apply the drawn pixels never reach the
        // rendered texture.
        tx.Apply();
        GetComponent<MeshRenderer>().material.mainTexture = tx;
        GetComponent<MeshRenderer>().material.shader = Shader.Find("Sprites/Default");
    }

    /// <summary>
    /// Bresenham's line algorithm. For (0,0) to (3,1): dx=3, dy=1, err=2, and it plots (0,0),
    /// (1,0), (2,1), (3,1).
    /// </summary>
    void DrawLine(Vector2f p0, Vector2f p1, Texture2D tx, Color c, int offset = 0)
    {
        var x0 = (int)p0.x;
        var y0 = (int)p0.y;
        var x1 = (int)p1.x;
        var y1 = (int)p1.y;
        
        int dx = Mathf.Abs(x1 - x0);
        int dy = Mathf.Abs(y1 - y0);
        int sx = x0 < x1 ? 1 : -1;
        int sy = y0 < y1 ? 1 : -1;
        int err = dx - dy;
        while (true)
        {
            // The offset shifts both coordinates equally, moving the whole line diagonally.
            tx.SetPixel(x0 + offset, y0 + offset, c);
            if (x0 == x1 && y0 == y1) break;
            var e2 = 2 * err;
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
}
