// Working replacement (not the original library) of the csDelaunay Voronoi diagram the game uses:
// each site's cell is cut from a far box by the bisectors with every other site (O(n^2)).
using System.Collections.Generic;
using System.Linq;

namespace csDelaunay
{
    public class Voronoi
    {
        // Cells are cut from a box this far past the bounds; a corner on it stands for infinity.
        private const float FarMargin = 1e6f;

        private struct Corner
        {
            public double X, Y;
            // The site across the side that starts at this corner; -1 for the box.
            public int Side;

            public Corner(double x, double y, int side)
            {
                X = x;
                Y = y;
                Side = side;
            }
        }

        public Dictionary<Vector2f, Site> SitesIndexedByLocation { get; private set; }
        public List<Edge> Edges { get; private set; }

        /// <summary>
        /// Drops duplicate points, moves each site lloydIterations times to the centroid of its
        /// cell clipped to the bounds, then builds the diagram of the moved sites.
        /// </summary>
        public Voronoi(List<Vector2f> points, Rectf plotBounds, int lloydIterations)
        {
            List<Vector2f> sites = points.Distinct().ToList();
            for (int i = 0; i < lloydIterations; i++)
            {
                sites = sites.Select((site, k) => Centroid(Cell(sites, k, plotBounds, 0), site)).ToList();
            }
            Build(sites, plotBounds);
        }

        private void Build(List<Vector2f> points, Rectf bounds)
        {
            SitesIndexedByLocation = new Dictionary<Vector2f, Site>();
            Edges = new List<Edge>();
            List<Site> sites = points.Select((point, index) => new Site(point, index)).ToList();
            var vertices = new Dictionary<(int, int, int), Vertex>();
            var edges = new HashSet<(int, int)>();
            for (int k = 0; k < sites.Count; k++)
            {
                SitesIndexedByLocation[points[k]] = sites[k];
                List<Corner> cell = Cell(points, k, bounds, FarMargin);
                for (int i = 0; i < cell.Count; i++)
                {
                    Corner start = cell[i], end = cell[(i + 1) % cell.Count], before = cell[(i + cell.Count - 1) % cell.Count];
                    int other = start.Side;
                    if (other < 0 || !edges.Add((System.Math.Min(k, other), System.Math.Max(k, other))))
                        continue;
                    var edge = new Edge(sites[k], sites[other],
                        SharedVertex(vertices, k, before.Side, other, start),
                        SharedVertex(vertices, k, other, end.Side, end),
                        ClipToBounds(start, end, bounds));
                    Edges.Add(edge);
                    sites[k].Edges.Add(edge);
                    sites[other].Edges.Add(edge);
                }
            }
            sites.ForEach(site => site.NeighborSites());
        }

        // The Voronoi vertex where the cells of three sites meet is one object for all of them.
        private static Vertex SharedVertex(Dictionary<(int, int, int), Vertex> vertices, int a, int b, int c, Corner corner)
        {
            if (b < 0 || c < 0)
                return null;
            int[] key = new[] { a, b, c }.OrderBy(i => i).ToArray();
            if (!vertices.TryGetValue((key[0], key[1], key[2]), out Vertex vertex))
            {
                vertex = new Vertex((float)corner.X, (float)corner.Y);
                vertices[(key[0], key[1], key[2])] = vertex;
            }
            return vertex;
        }

        /// <summary>
        /// The cell of site k: the box (the bounds grown by margin) cut by the half-plane nearer
        /// to site k than to each other site.
        /// </summary>
        private static List<Corner> Cell(List<Vector2f> sites, int k, Rectf bounds, float margin)
        {
            double left = bounds.x - margin, bottom = bounds.y - margin;
            double right = bounds.x + bounds.width + margin, top = bounds.y + bounds.height + margin;
            var cell = new List<Corner> { new Corner(left, bottom, -1), new Corner(right, bottom, -1), new Corner(right, top, -1), new Corner(left, top, -1) };
            double px = sites[k].x, py = sites[k].y;
            for (int j = 0; j < sites.Count && cell.Count > 0; j++)
            {
                if (j == k)
                    continue;
                // Nearer to p than to q: (q - p) . x <= (|q|^2 - |p|^2) / 2.
                double nx = sites[j].x - px, ny = sites[j].y - py;
                double limit = (nx * (sites[j].x + px) + ny * (sites[j].y + py)) / 2;
                var cut = new List<Corner>();
                for (int i = 0; i < cell.Count; i++)
                {
                    Corner a = cell[i], b = cell[(i + 1) % cell.Count];
                    double da = nx * a.X + ny * a.Y - limit, db = nx * b.X + ny * b.Y - limit;
                    if (da <= 0)
                        cut.Add(a);
                    if ((da <= 0) != (db <= 0))
                    {
                        double t = da / (da - db);
                        cut.Add(new Corner(a.X + t * (b.X - a.X), a.Y + t * (b.Y - a.Y), da <= 0 ? j : a.Side));
                    }
                }
                cell = cut;
            }
            return cell;
        }

        private static Vector2f Centroid(List<Corner> cell, Vector2f site)
        {
            double area = 0, cx = 0, cy = 0;
            for (int i = 0; i < cell.Count; i++)
            {
                Corner a = cell[i], b = cell[(i + 1) % cell.Count];
                double cross = a.X * b.Y - b.X * a.Y;
                area += cross;
                cx += (a.X + b.X) * cross;
                cy += (a.Y + b.Y) * cross;
            }
            return area == 0 ? site : new Vector2f((float)(cx / (3 * area)), (float)(cy / (3 * area)));
        }

        /// <summary>
        /// The part of the segment inside the bounds (Liang-Barsky), or null if none is.
        /// </summary>
        private static Dictionary<LR, Vector2f> ClipToBounds(Corner a, Corner b, Rectf bounds)
        {
            double dx = b.X - a.X, dy = b.Y - a.Y, t0 = 0, t1 = 1;
            double[] p = { -dx, dx, -dy, dy };
            double[] q = { a.X - bounds.x, bounds.x + bounds.width - a.X, a.Y - bounds.y, bounds.y + bounds.height - a.Y };
            for (int i = 0; i < 4; i++)
            {
                if (p[i] == 0)
                {
                    if (q[i] < 0)
                        return null;
                }
                else if (p[i] < 0)
                    t0 = System.Math.Max(t0, q[i] / p[i]);
                else
                    t1 = System.Math.Min(t1, q[i] / p[i]);
            }
            if (t0 > t1)
                return null;
            return new Dictionary<LR, Vector2f>
            {
                { LR.LEFT, new Vector2f((float)(a.X + t0 * dx), (float)(a.Y + t0 * dy)) },
                { LR.RIGHT, new Vector2f((float)(a.X + t1 * dx), (float)(a.Y + t1 * dy)) }
            };
        }
    }
}
