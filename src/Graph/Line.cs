using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace AlienHunter.Graph
{
    //Line class used for Navigation meshes
    public class Line
    {
        //two endpoints aand midpoint
        private Vector2 endpoint1, endpoint2, midpoint;
        public Vector2 MidPt {
            get { return midpoint; } //midpoint only getter allowed
        }
        public bool wallside = true;
        
        //basic constructor
        public Line(Vector2 p1, Vector2 p2)
        {
            endpoint1 = p1;
            endpoint2 = p2;
            // The midpoint is worked out once here. The endpoints are private and never change
            // after this.
            midpoint = (p2 + p1) / 2; //find mid point
        }
        //checks if two lines have the same endpoints, used to make sure we find correct neighbor cell
        public bool equal(Line l2)
        {
            // Both endpoint orders count, so a shared edge matches whichever way each cell lists
            // its corners.
            if (endpoint1 == l2.endpoint1 && endpoint2 == l2.endpoint2) //check both endpoint orderings
                return true;
            if (endpoint2 == l2.endpoint1 && endpoint1 == l2.endpoint2)
                return true;
            return false;
        }
 
    }
}
