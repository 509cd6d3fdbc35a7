// Stands in for the A* pathfinding library (namespace Pathfinding): the scripts import it and call nothing in it, so only the namespace is here.
namespace Pathfinding
{
    public abstract class GraphNode
    {
    }
}
