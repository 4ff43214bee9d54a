// Stand-in for the third-party waypoint pathfinding package that the cars, hints and chasers use
// (WaypointNode, WaypointPathfinder, Pathfinding). No registry serves it: this small replacement is
// written from its callers in src/ and does the real work on the scene's waypoint graph.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>A waypoint: its neighbours are set in the scene, its ID is its number in the map.</summary>
public class WaypointNode : MonoBehaviour
{
    public List<WaypointNode> neighbors = new List<WaypointNode>();
    public int ID;
    public Vector3 position { get { return transform.position; } }
}

/// <summary>Builds the map of the scene's waypoints when it starts; null until then.</summary>
public class WaypointPathfinder : MonoBehaviour
{
    public WaypointNode[] Map;

    /// <summary>The WaypointNodes of the active objects tagged "Waypoint", in creation order.</summary>
    internal static List<WaypointNode> Waypoints()
    {
        return GameObject.FindGameObjectsWithTag("Waypoint").Select(w => w.GetComponent<WaypointNode>()).Where(n => n != null).ToList();
    }

    void Start()
    {
        Map = Waypoints().ToArray();
        for (int i = 0; i < Map.Length; i++) Map[i].ID = i;
    }
}

/// <summary>Finds the shortest route over the waypoint graph and moves along it.</summary>
public class Pathfinding : MonoBehaviour
{
    const float speed = 10f;

    /// <summary>The points still to visit, in order.</summary>
    public List<Vector3> Path = new List<Vector3>();

    /// <summary>The shortest route, by distance along the neighbours, from start to the waypoint
    /// nearest end. start joins the graph on the edge (a waypoint and a neighbour) nearest it and
    /// leaves it by whichever end gives the shorter route, so a route found between waypoints keeps
    /// to the graph: Path holds that end, unless start is already at it, the route's other
    /// waypoints, then end itself. Where start and end join the graph on the same edge, Path is end
    /// alone. Path is left empty where no route joins them.</summary>
    public void FindPath(Vector3 start, Vector3 end)
    {
        Path.Clear();
        List<WaypointNode> open = WaypointPathfinder.Waypoints();
        if (open.Count == 0) return;
        // A waypoint alone counts as an edge of no length, for waypoints without neighbours.
        (WaypointNode n, WaypointNode m) Nearest(Vector3 p) => open.SelectMany(n => n.neighbors.Where(open.Contains).Append(n).Select(m => (n, m)))
            .OrderBy(e => Vector3.Distance(p, Vector3.Lerp(e.n.position, e.m.position, Along(e.n.position, e.m.position, p)))).First();
        var (a, b) = Nearest(start);
        var (c, d) = Nearest(end);
        if ((a == c && b == d) || (a == d && b == c))
        {
            Path.Add(end);
            return;
        }
        WaypointNode to = open.OrderBy(n => Vector3.Distance(n.position, end)).First();
        var cost = new Dictionary<WaypointNode, float> { { a, Vector3.Distance(start, a.position) } };
        cost[b] = Vector3.Distance(start, b.position);
        var previous = new Dictionary<WaypointNode, WaypointNode>();
        while (open.Count > 0)
        {
            WaypointNode current = open.Where(cost.ContainsKey).OrderBy(n => cost[n]).FirstOrDefault();
            if (current == null || current == to) break;
            open.Remove(current);
            foreach (WaypointNode next in current.neighbors.Where(open.Contains))
            {
                float through = cost[current] + Vector3.Distance(current.position, next.position);
                if (!cost.ContainsKey(next) || through < cost[next])
                {
                    cost[next] = through;
                    previous[next] = current;
                }
            }
        }
        if (!cost.ContainsKey(to)) return;
        WaypointNode first = to;
        for (; previous.ContainsKey(first); first = previous[first]) Path.Insert(0, first.position);
        // start is at the end it leaves by when it lies within half a unit of it along the edge.
        Vector3 onEdge = a.position + (b.position - a.position) * Along(a.position, b.position, start);
        if (Vector3.Distance(onEdge, first.position) >= 0.5f) Path.Insert(0, first.position);
        if (Path.Count == 0 || Path[Path.Count - 1] != end) Path.Add(end);
    }

    /// <summary>How far p lies along the edge from a to b, as a fraction of it; 0 where a is b.</summary>
    static float Along(Vector3 a, Vector3 b, Vector3 p)
    {
        Vector3 ab = b - a, ap = p - a;
        return ab.sqrMagnitude == 0 ? 0 : (ab.x * ap.x + ab.y * ap.y + ab.z * ap.z) / ab.sqrMagnitude;
    }

    /// <summary>Moves toward Path[0] at a steady speed, dropping each point once reached.</summary>
    public void Move()
    {
        if (Path.Count == 0) return;
        Vector3 toPoint = Path[0] - transform.position;
        if (toPoint.magnitude <= speed * Time.deltaTime)
        {
            transform.position = Path[0];
            Path.RemoveAt(0);
        }
        else
        {
            transform.position += toPoint.normalized * speed * Time.deltaTime;
        }
    }
}
