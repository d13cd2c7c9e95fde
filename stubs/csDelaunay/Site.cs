// Working replacement (not the original library) of csDelaunay's sites, edges, vertices and
// geometry values, with the members the game calls.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace csDelaunay
{
    public class Site : ICoord
    {
        private List<Site> neighbors = new List<Site>();

        internal Site(Vector2f coord, int index)
        {
            Coord = coord;
            SiteIndex = index;
            Edges = new List<Edge>();
        }

        public Vector2f Coord { get; set; }
        public int SiteIndex { get; set; }
        public List<Edge> Edges { get; private set; }

        public float x
        {
            get { return Coord.x; }
        }

        public float y
        {
            get { return Coord.y; }
        }

        /// <summary>
        /// The sites across this site's edges; the list is kept and GetNeighborSites returns it.
        /// </summary>
        public List<Site> NeighborSites()
        {
            neighbors = Edges.Select(edge => edge.LeftSite == this ? edge.RightSite : edge.LeftSite).ToList();
            return neighbors;
        }

        public List<Site> GetNeighborSites()
        {
            return neighbors;
        }

        /// <summary>
        /// Orders sites by y, then by x.
        /// </summary>
        public static void SortSites(List<Site> sites)
        {
            sites.Sort((a, b) => a.y != b.y ? a.y.CompareTo(b.y) : a.x.CompareTo(b.x));
        }
    }

    public class Edge
    {
        internal Edge(Site leftSite, Site rightSite, Vertex leftVertex, Vertex rightVertex, Dictionary<LR, Vector2f> clippedEnds)
        {
            LeftSite = leftSite;
            RightSite = rightSite;
            LeftVertex = leftVertex;
            RightVertex = rightVertex;
            ClippedEnds = clippedEnds;
        }

        internal Site LeftSite { get; }
        internal Site RightSite { get; }

        // Null where the edge runs off to infinity.
        public Vertex LeftVertex { get; }
        public Vertex RightVertex { get; }

        // The part of the edge inside the bounds; null where no part is inside.
        public Dictionary<LR, Vector2f> ClippedEnds { get; }
    }

    public class Vertex
    {
        internal Vertex(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public float x { get; }
        public float y { get; }

        // Set by callers to order a cell's corners around its site.
        public float AngleFromCenter { get; set; }

        public int CompareTo(Vertex other)
        {
            return AngleFromCenter.CompareTo(other.AngleFromCenter);
        }
    }

    public enum LR
    {
        LEFT,
        RIGHT
    }

    public struct Vector2f : System.IEquatable<Vector2f>
    {
        public float x;
        public float y;

        public Vector2f(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public bool Equals(Vector2f other)
        {
            return x.Equals(other.x) && y.Equals(other.y);
        }

        public override bool Equals(object other)
        {
            return other is Vector2f v && Equals(v);
        }

        public override int GetHashCode()
        {
            return System.HashCode.Combine(x, y);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0}, {1})", x, y);
        }
    }

    public struct Rectf
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rectf(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }
}
