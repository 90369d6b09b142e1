/*
 * An empty class with no members or state.
 */
namespace F4TS.activecomponent.segments
{
    public class Segments
    {
    }
}
