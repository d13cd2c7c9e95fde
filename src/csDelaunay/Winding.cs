/*
 * Names three winding orders as integer enum values, zero to two.
 */
namespace csDelaunay
{
    public enum Winding
    {
        CLOCKWISE = 0,
        COUNTERCLOCKWISE = 1,
        NONE = 2
    }
}
