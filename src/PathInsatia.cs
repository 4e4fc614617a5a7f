/*
 * Keeps a trail as a singly linked list of Points, with the newest point at head and each point
 * linking to an older one. Removed points go onto a free list that starts after the sentinel
 * poolPoint, and getPathPoint reuses them before allocating new ones. deletePoint cuts the trail
 * after a given point and returns the whole tail to that free list.
 */
using UnityEngine;

public class PathInsatia
{
    private Point poolPoint;
    public GameObject pointVisual;

    public Point head;
    private Point tempPoint;
    private float minPointDistance = 0.6f;

    public PathInsatia()
    {
        poolPoint = new Point();
    }

    public void addPointToHead(Vector3 pos)
    {
        if (head != null)
        {
            // Comparing squared distances avoids a square root. 0.6 squared is 0.36, so a position
            // 0.5 units from head is ignored.
            if ((head.position - pos).sqrMagnitude < minPointDistance * minPointDistance)
            {
                return;
            }
        }

        tempPoint = getPathPoint();
        tempPoint.position = pos;

        if (head == null)
        {
            head = tempPoint;
        }
        else
        {
            // The new point becomes head and links to the previous head, so the list runs from
            // newest to oldest.
            tempPoint.nextPoint = head;
            head = tempPoint;
        }
    }

    /// <summary>
    /// Keeps toDelete itself and frees only the points after it.
    /// </summary>
    public void deletePoint(Point toDelete)
    {
        if (toDelete != null)
        {
            if (toDelete.nextPoint != null)
            {
                // The recursion must clear the rest of the chain first, because deletePathPoint
                // overwrites nextPoint and would otherwise lose the remaining points. The
                // recursion depth equals the length of the tail.
                deletePoint(toDelete.nextPoint);
                deletePathPoint(toDelete.nextPoint);
                toDelete.nextPoint = null;
            }
        }
    }

    public Point getPathPoint()
    {
        // The sentinel poolPoint is never handed out. The first node after it is popped from the
        // free list.
        if (poolPoint.nextPoint != null)
        {
            Point p = poolPoint.nextPoint;
            if (poolPoint.nextPoint.nextPoint != null)
            {
                poolPoint.nextPoint = poolPoint.nextPoint.nextPoint;
            }
            else
            {
                poolPoint.nextPoint = null;
            }

            return p;
        }

        return new Point();
    }

    public void deletePathPoint(Point toDelete)
    {
        // Pushes the point onto the front of the free list.
        toDelete.nextPoint = poolPoint.nextPoint;
        poolPoint.nextPoint = toDelete;
    }
}
