using Microsoft.Xna.Framework;
using System;
using System.Collections.Generic;

namespace AlienHunter.Graph
{
    /// <summary>
    /// Triangular navigation cell. Vertices, boundary lines and centroid are fixed at construction;
    /// neighbours are added later through setAdjacentCell.
    /// </summary>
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
            this.centriod = (this.vertices[0] + this.vertices[1] + this.vertices[2]) / 3;

            // Edge i runs from vertex i to vertex i+1, wrapping to vertex 0, so the three lines
            // close the triangle.
            this.cellBoundary[0] = new Line(this.vertices[0], this.vertices[1]);
            this.cellBoundary[1] = new Line(this.vertices[1], this.vertices[2]);
            this.cellBoundary[2] = new Line(this.vertices[2], this.vertices[0]);

        }

        /// <summary>
        /// Matches a neighbour by comparing edge midpoints with exact float equality, so the shared
        /// edge must have the same endpoint coordinates in both cells. Returns null when no
        /// neighbour shares the edge.
        /// </summary>
        public NaviCell findAdjacentCell(Line l)
        {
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

        /// <summary>
        /// Barycentric test on integer coordinates. Points exactly on an edge or vertex are outside
        /// because the comparisons are strict.
        /// </summary>
        public bool Contains(Point p)
        {
            int num;
            Vector2 vector = new Vector2((float)p.X, (float)p.Y);
            Vector2 v = this.vertices[2] - this.vertices[0];
            Vector2 vector3 = this.vertices[1] - this.vertices[0];
            Vector2 vector4 = vector - this.vertices[0];
            float num2 = ((v.X * v.X) + (v.Y * v.Y));
            float num3 = ((v.X * vector3.X) + (v.Y * vector3.Y));
            float num4 = ((v.X * vector4.X) + (v.Y * vector4.Y));
            float num5 = ((vector3.X * vector3.X) + (vector3.Y * vector3.Y));
            float num6 = ((vector3.X * vector4.X) + (vector3.Y * vector4.Y));
            // For a degenerate triangle the denominator is zero, the result is infinite or NaN,
            // and the test reports false.
            float num7 = 1f / ((num2 * num5) - (num3 * num3));
            float num8 = ((num5 * num4) - (num3 * num6)) * num7;
            float num9 = ((num2 * num6) - (num3 * num4)) * num7;
            // num8 and num9 are the weights along vertex 2 and vertex 1 from vertex 0. For cell
            // (0,0),(0,150),(150,0), point (30,30) gives 0.2 and 0.2, sum 0.4, so it is inside.
            num = ((num8 > 0f) && (num9 > 0f)) && ((num8 + num9) < 1f) ? 1 : 0;
            return (num != 0);
        }
        public bool Contains(Vector2 p)
        {
            int num;
            Vector2 v = this.vertices[2] - this.vertices[0];
            Vector2 vector2 = this.vertices[1] - this.vertices[0];
            Vector2 vector3 = p - this.vertices[0];
            float num2 = ((v.X * v.X) + (v.Y * v.Y));
            float num3 = ((v.X * vector2.X) + (v.Y * vector2.Y));
            float num4 = ((v.X * vector3.X) + (v.Y * vector3.Y));
            float num5 = ((vector2.X * vector2.X) + (vector2.Y * vector2.Y));
            float num6 = ((vector2.X * vector3.X) + (vector2.Y * vector3.Y));
            float num7 = 1f / ((num2 * num5) - (num3 * num3));
            float num8 = ((num5 * num4) - (num3 * num6)) * num7;
            float num9 = ((num2 * num6) - (num3 * num4)) * num7;
            num = ((num8 > 0f) && (num9 > 0f)) && ((num8 + num9) < 1f) ? 1 : 0;
            return (num != 0);
        }

        /// <summary>
        /// When the point is outside this cell, the direct neighbours are tried, and on a hit
        /// curCell is set to that neighbour. Only one step is taken, so a point two cells away
        /// gives false and curCell is left unchanged.
        /// </summary>
        public bool Contains(ref NaviCell curCell, Vector2 p)
        {
            int num;
            Vector2 v = this.vertices[2] - this.vertices[0];
            Vector2 vector2 = this.vertices[1] - this.vertices[0];
            Vector2 vector3 = p - this.vertices[0];
            float num2 = ((v.X * v.X) + (v.Y * v.Y));
            float num3 = ((v.X * vector2.X) + (v.Y * vector2.Y));
            float num4 = ((v.X * vector3.X) + (v.Y * vector3.Y));
            float num5 = ((vector2.X * vector2.X) + (vector2.Y * vector2.Y));
            float num6 = ((vector2.X * vector3.X) + (vector2.Y * vector3.Y));
            float num7 = 1f / ((num2 * num5) - (num3 * num3));
            float num8 = ((num5 * num4) - (num3 * num6)) * num7;
            float num9 = ((num2 * num6) - (num3 * num4)) * num7;
            num = ((num8 > 0f) && (num9 > 0f)) && ((num8 + num9) < 1f) ? 1 : 0;
            if (num != 0)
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
        /// Links both cells to each other. A repeated call adds duplicate entries, because nothing
        /// checks for them.
        /// </summary>
        public void setAdjacentCell(ref NaviCell cell)
        {
            this.adjacentCells.Add(cell);
            cell.adjacentCells.Add(this);
        }
    }
}
