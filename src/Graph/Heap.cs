using System.Linq;
using Microsoft.Xna.Framework;

namespace AlienHunter.Graph
{
    /// <summary>
    /// for our A* pathfinding algorthm, we need to use heap.
    /// every heap is a cell of map.
    /// </summary>
    class Heap
    {
        // position of parent cell
        public Vector2 m_vfrom;

        // G = vitual depth tag
        public int G;
        
        // H = vertical distance between start and end of cell
        public int H;

        // F = cost function value of each heap
        public int F;
        
        // parent node of this heap (or cell)
        public Heap parent;

        // linked map cell of this heaps
        public NaviCell curCell;

        /// <summary>
        /// construtor of heap with parent cell and position, and vertical value G, H
        /// </summary>
        public Heap(NaviCell cell, Heap prev, int g, int h, Vector2 from)
        {
            m_vfrom = from;
            G = g;
            H = h;
            // F is always G plus H, so any change to G must go through changeParent to keep F and
            // the open list order consistent.
            F = H + G;
            parent = prev;
            curCell = cell;
        }

        public int getG()
        {
            return G;
        }

        /// <summary>
        /// Used when a cheaper route to the same cell is found; F is recomputed from the new G and
        /// the unchanged H.
        /// </summary>
        public void changeParent(Heap newParent, int g)
        {
            parent = newParent;
            G = g;
            F = H + G;
        }
    }
}
