using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;

namespace AlienHunter.Graph
{
    class Pathfinding
    {
        List<Heap> open;

        List<Heap> close;

        public Pathfinding()
        {
        }

        /// <summary>
        /// perform Astar pathFinding between two cells, starting from end cell(target position).
        /// target position has to be Vector2.
        /// detail algorithm for Astar method is in corresponding paper.
        /// </summary>
        public List<Vector2> FindPath(NaviCell start, NaviCell end, Vector2 target)
        {
            // create lists for Astar
            open = new List<Heap>();
            // The lists are rebuilt on every call, so one instance can be reused for many searches
            // but not shared across threads.
            close = new List<Heap>();

            // add the final cell into open list.
            open.Add(new Heap(end, null, 0, 0, target));
            
            // if there is cell that hasnt visited.
            while (open.Count > 0)
            {
                // get first item from open list and remove it
                // because list is sorted by value of F in Heap class.
                Heap current = open[0];
                // The open list is kept sorted by ascending F through addToList, so index 0 always
                // holds the lowest F.
                open.RemoveAt(0);

                // add the item into close list (visited)
                close.Add(current);

                // if current cell is equal with start cell. 
                // this can remove redundant searching cells.
                if (current.curCell == start)
                {
                    // return vectors from here
                    return pathVector(current);
                }

                // perform searching over the boundary lines of current cell.
                Line[] curLines = current.curCell.cellBoundary;
                // Only boundary lines with wallside false are crossed; walls never lead to a
                // neighbour.
                for (int t = 0; t < curLines.Length; t++)
                {
                    // if this wall isnt side wall
                    if (curLines[t].wallside == false)
                    {
                        // length of distance between current line(wall) and start point.
                        int distance = (int)(curLines[t].MidPt - current.m_vfrom).Length();

                        // for our case, G value is just added length between start and end point
                        int G = distance + current.G;

                        // H value is vertical from middle point of line between two cells.
                        // The heuristic is the straight-line distance from the crossing midpoint
                        // to the start cell's centroid, truncated to int.
                        int H = (int)(curLines[t].MidPt - start.centriod).Length();

                        NaviCell fromcell = current.curCell.findAdjacentCell(curLines[t]);

                        // if adjacent cell is in open list
                        if (inList(open, fromcell))
                        {
                            Heap temp = getHeap(open, fromcell);

                            // if current G (based on current) is better than G in open list
                            // it means we don't have to perform G in open list, just relocate it.
                            if(temp.G > G)
                            {
                                open.Remove(temp);
                                addToList(ref open, new Heap(fromcell, current, G, H, curLines[t].MidPt));
                            }
                        }
                        else
                        {
                            // if it isnt visited yet, add the cell into open list again.
                            if (!inList(close, fromcell))
                            {
                                addToList(ref open, new Heap(fromcell, current, G, H, curLines[t].MidPt));
                            }
                        }

                    }
                }

               
            }
            
            // so we didnt find cell. path is unreachable.
            return null;
        }

        /// <summary>
        /// according to Heap, return vector2 from pos of parent.
        /// </summary>
        public List<Vector2> pathVector(Heap start)
        {
            List<Vector2> temp = new List<Vector2>();
            for (Heap i = start; i != null; i = i.parent)
            {
                // Each entry point is where the path crosses into that cell, ending with the
                // target itself, so the list runs from the start side to the target.
                temp.Add(i.m_vfrom);
            }
            return temp;
        }

        /// <summary>
        /// for the list operation, method whether heap.curCell is in open or not.
        /// </summary>
        public bool inList(List<Heap>open, NaviCell cell)
        {            
            foreach (Heap heap in open)
            {
                // This uses Equals, whereas getHeap uses reference comparison; both match only if
                // NaviCell does not override Equals.
                if (heap.curCell.Equals(cell))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// same as explanation above.
        /// </summary>
        public Heap getHeap(List<Heap> list, NaviCell cell)
        {
            foreach (Heap heap in list)
            {
                if (heap.curCell == cell)
                    return heap;
            }
            return null;
        }

        /// <summary>
        /// Add the non-visited heap into list
        /// </summary>
        public void addToList(ref List<Heap> list, Heap heap)
        {
            int hnum = 0;

            foreach (Heap node in list)
            {
                // Inserts in front of the first node with F greater than or equal, so among equal
                // F the newest heap comes first; an empty list inserts at 0.
                if (list[hnum].F >= heap.F)
                    break;

                hnum++;
            }
            list.Insert(hnum, heap);
        }
    }
}
