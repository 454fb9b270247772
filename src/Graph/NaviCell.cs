/*
 * Represents one triangular navigation cell: its three vertices, their centroid, three boundary
 * edges and a list of neighbouring cells. Links between cells go both ways, because adding a
 * neighbour also adds this cell to that neighbour's list. Containment is tested with barycentric
 * weights. A ref overload also tries the neighbours and moves the caller's current cell to
 * whichever one holds the point.
 */
using Microsoft.Xna.Framework;
using System;
using System.Collections.Generic;

namespace AlienHunter.Graph
{
    public class NaviCell
    {
        public Vector2 centriod;
        public Vector2[] vertices = new Vector2[3];
        public Line[] cellBoundary = new Line[3];
        private List<NaviCell> adjacentCells = new List<NaviCell>(3);

        public NaviCell(float x1, float y1, float x2, float y2, float x3, float y3)
        {
            this.vertices[0] = new Vector2(x1, y1);
            this.vertices[1] = new Vector2(x2, y2);
            this.vertices[2] = new Vector2(x3, y3);
            // Mean of the three vertices; for (0,0),(0,150),(150,0) this gives (50,50).
            this.centriod = (this.vertices[0] + this.vertices[1] + this.vertices[2]) / 3;

            // Edges run 0→1, 1→2 and 2→0, so edge k always starts at vertex k.
            this.cellBoundary[0] = new Line(this.vertices[0], this.vertices[1]);
            this.cellBoundary[1] = new Line(this.vertices[1], this.vertices[2]);
            this.cellBoundary[2] = new Line(this.vertices[2], this.vertices[0]);

        }

        public NaviCell findAdjacentCell(Line l)
        {
            // Only this cell's linked neighbours are searched, and the first neighbour with an
            // edge whose MidPt equals that of l is returned. Null means no neighbour shares that
            // edge.
            foreach (NaviCell n in this.adjacentCells)
            {
                foreach (Line line in n.cellBoundary)
                {
                    if (line.MidPt == l.MidPt)
                        return n;
                }
            }
            return null;
        }

        public bool Contains(Point p)
        {
            return Contains(new Vector2(p.X, p.Y));
        }
        public bool Contains(Vector2 p)
        {
            Vector2 v0 = this.vertices[2] - this.vertices[0];
            Vector2 v1 = this.vertices[1] - this.vertices[0];
            Vector2 v2 = p - this.vertices[0];
            float dot00 = (v0.X * v0.X) + (v0.Y * v0.Y);
            float dot01 = (v0.X * v1.X) + (v0.Y * v1.Y);
            float dot02 = (v0.X * v2.X) + (v0.Y * v2.Y);
            float dot11 = (v1.X * v1.X) + (v1.Y * v1.Y);
            float dot12 = (v1.X * v2.X) + (v1.Y * v2.Y);
            // The strict comparisons below count a point lying exactly on an edge or vertex as
            // outside, which is why getCell retries shifted positions.
            float invDenom = 1f / ((dot00 * dot11) - (dot01 * dot01));
            float u = ((dot11 * dot02) - (dot01 * dot12)) * invDenom;
            float v = ((dot00 * dot12) - (dot01 * dot02)) * invDenom;
            // u and v are the weights along vertex 2 and vertex 1 from vertex 0. For cell
            // (0,0),(0,150),(150,0), point (30,30) gives 0.2 and 0.2, sum 0.4, so it is inside.
            return (u > 0f) && (v > 0f) && (u + v < 1f);
        }

        /// <summary>
        /// Tests this cell, then each neighbour once. On a hit in a neighbour, curCell is replaced
        /// by it; otherwise curCell is left as it was. A point two or more cells away returns
        /// false.
        /// </summary>
        public bool Contains(ref NaviCell curCell, Vector2 p)
        {
            if (Contains(p))
                return true;
            foreach (NaviCell cell in this.adjacentCells)
            {
                if (cell.Contains(p))
                {
                    curCell = cell;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Adds the link on both sides, so calling this twice for the same pair stores duplicate
        /// entries.
        /// </summary>
        public void setAdjacentCell(ref NaviCell cell)
        {
            this.adjacentCells.Add(cell);
            cell.adjacentCells.Add(this);
        }
    }
}
