/*
 * Builds a fixed set of sixteen triangular cells laid out between x 0 and 800 and y 0 and 640,
 * then links each pair of cells that share an edge. The constructor fills the list, connects the
 * cells and then records their number. getCell finds the first cell holding a position and
 * tolerates points that lie on cell borders.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace AlienHunter.Graph
{
    class NaviMesh
    {
        public List<NaviCell> m_navimesh = new List<NaviCell>();
        /// <summary>
        /// Set once, after the mesh is built; it does not follow any later changes to m_navimesh.
        /// </summary>
        public int count;

        public NaviMesh()
        {
            createMesh();
            count = m_navimesh.Count();
        }
        private void createMesh()
        {
            m_navimesh.Add(new NaviCell(0, 0, 0, 150, 150, 0));
            m_navimesh.Add(new NaviCell(0, 150, 150, 0, 150, 150));
            m_navimesh.Add(new NaviCell(0, 150, 150, 150, 0, 300));
            m_navimesh.Add(new NaviCell(0, 300, 150, 300, 150, 150));
            m_navimesh.Add(new NaviCell(0, 300, 150, 300, 0, 640));
            m_navimesh.Add(new NaviCell(0, 640, 150, 640, 150, 300));

            m_navimesh.Add(new NaviCell(150, 0, 600, 0, 150, 150));
            m_navimesh.Add(new NaviCell(150, 150, 600, 0 , 600, 150));
            m_navimesh.Add(new NaviCell(150, 300, 600, 300, 150, 640));
            m_navimesh.Add(new NaviCell(600, 640, 600, 300, 150, 640));

            m_navimesh.Add(new NaviCell(600, 0, 800, 0, 600, 150));
            m_navimesh.Add(new NaviCell(800, 0, 600, 150, 800, 150));
            m_navimesh.Add(new NaviCell(600, 150, 800, 150 , 600, 300));
            m_navimesh.Add(new NaviCell(800, 150, 600, 300 , 800, 300));
            m_navimesh.Add(new NaviCell(600, 300, 800, 300, 600, 640));
            m_navimesh.Add(new NaviCell(600, 640, 800, 640, 800, 300));
 
            // Linking must come after every cell exists, because each cell is compared against all
            // of the others.
            connectMesh();
        }
        private void connectMesh()
        {
            // Each unordered pair is checked once, with j always greater than i: 16 cells give 120
            // checks. setAdjacentCell links both directions, so no reverse pass is needed.
            for (int i = 0; i < m_navimesh.Count() - 1; ++i)
            {
                for (int j = i + 1; j < m_navimesh.Count(); ++j)
                {
                    if (isConnected(m_navimesh[i], m_navimesh[j]))
                    {
                        // A list element cannot be passed by ref, so it is copied into a local
                        // first.
                        var temp = m_navimesh[j];
                        m_navimesh[i].setAdjacentCell(ref temp);
                    }
                }
            }
        }
        private bool isConnected(NaviCell cell1, NaviCell cell2)
        {
            foreach (var b1 in cell1.cellBoundary)
            {
                foreach (var b2 in cell2.cellBoundary)
                {
                    // Clears wallside on both matching edges. The return means only the first
                    // shared edge of a pair is marked.
                    if (b1.equal(b2))
                    {
                        b1.wallside = false;
                        b2.wallside = false;
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Because Contains excludes borders, each cell is also tried one unit right and one unit
        /// down. For example, (75,75) lies on the edge between the first two cells. The first cell
        /// rejects all three probes, while the second accepts (76,75) and is returned.
        /// </summary>
        public NaviCell getCell(Vector2 pos)
        {
            foreach (var tri in m_navimesh)
            {
                if (tri.Contains(pos))
                { return tri; }
                if (tri.Contains(pos + new Vector2(1, 0)))
                    return tri;
                if (tri.Contains(pos + new Vector2(0, 1)))
                    return tri;
            }
            return null;
        }
    }
}
