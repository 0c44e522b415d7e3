/*
 * Four shape kinds, with Count at 4, equal to the number of shapes before it.
 */
namespace WELVELIA
{
    public enum ShapeType
    {
        Cross,
        Circular,
        Square,
        Triangle,
        Count
    }
}
