/*
 * Declares a contract for objects with a readable, writable Vector2f coordinate.
 */
namespace csDelaunay
{
    public interface ICoord
    {
        Vector2f Coord { get; set; }
    }
}
