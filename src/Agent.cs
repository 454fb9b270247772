using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using AlienHunter.Graph;

namespace AlienHunter
{
    class Agent : Entity
    {
        /// <summary>
        /// Length of feeler is 100
        /// </summary>
        public float feelerlength = 100f;
        public const int MAX_NUMAGENT = 13;
        public const float MaxTurnRate = .07f;
        public enum Direction { FORWARD = 1, REVERSE = 2, TURNLEFT = 3, TURNRIGHT = 4 };
        public enum State { OFF, SEEK };
        public const float RADUIS = 100f;
        
        //rotation
        public float rotation;
        //agent speed
        public float speed;
        //active status
        public bool active;
        //Health
        public int Health;
        //path list
        public List<Vector2> path = new List<Vector2>();
        //Pathfinder
        public Pathfinding pathfind = new Pathfinding();

        //feelers
        public Vector2[] feelers;
        private const int NUM_FEELERS = 3;
        //circular sensor radar
        public BoundingSphere sphere;
        //state enum
        protected State currentstate;
        //if intersected with wall
        public bool[] intersected;
        //distance from walls
        public double[] wallDistance;
        //Agent activation var
        public int[] activation = new int[4] { 0, 0, 0, 0 };
        
        
        
        //tags and distances
        public double[] agentDis = new double[MAX_NUMAGENT];
        public double[] agentAngle = new double[MAX_NUMAGENT];

        /// <summary>
        /// List of agents within radar. Used so agents can interact with each other
        /// </summary>
        public ArrayList enemy = new ArrayList();

        private double seekAngle = Math.PI / 12;

        /// <summary>
        /// Empty agent
        /// </summary>
        /// <param name="game"></param>
        public Agent(Game game) : base(game)
        {
        }

        /// <summary>
        /// Agent, always creates enemytype.
        /// </summary>
        /// <param name="game"></param>
        /// <param name="position"></param>
        /// <param name="cell"></param>
        public Agent(Game game, Vector2 position, NaviCell cell) : base(game, position, cell, Entity.EntityType.ENEMYTYPE)
        {
        }
        /// <summary>
        /// Agent, auto does feelers and sphere for agents within agent
        /// </summary>
        /// <param name="game"></param>
        /// <param name="position"></param>
        /// <param name="cell"></param>
        /// <param name="etype"></param>
        public Agent(Game game, Vector2 position, NaviCell cell, Entity.EntityType etype) : base(game, position, cell, etype)
        {
            // Feelers and the radar sphere are built only by this constructor. The other two Agent
            // constructors leave feelers, wallDistance, intersected and sphere unset, so the
            // sensor and move code needs an agent made here.
            CreateFeelers();
            setSphere(RADUIS);
        }

        /// <summary>
        /// Initialize agent
        /// </summary>
        public override void Initialize()
        {
            rotation = 0f;
            base.Initialize();
        }

        public void setSphere(float radius)
        {
            //sphere used to detect if agents are within range of other agents
            sphere = new BoundingSphere(new Vector3(m_vPosition.X, m_vPosition.Y, 0f), radius);
        }


        /// <summary>
        /// Update in Game1
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            UpdateFeelers();

            base.Update(gameTime);
        }
        /// <summary>
        /// This function updates feelers based off agent's position and rotations of sin and cos
        /// </summary>
        private void UpdateFeelers()
        {

            // Rotation 0 points up the screen, since screen Y grows downward: x adds sin and y
            // subtracts cos. At rotation 0 with length 100 the tip is at (x, y - 100). The side
            // feelers sit 45 degrees either side of it.
            feelers[0].X = (int)(m_vPosition.X + feelerlength * Math.Sin(rotation));
            feelers[0].Y = (int)(m_vPosition.Y - feelerlength * Math.Cos(rotation));

            feelers[1].X = (int)(m_vPosition.X + feelerlength * Math.Sin((float)(rotation + (Math.PI / 4))));
            feelers[1].Y = (int)(m_vPosition.Y - feelerlength * Math.Cos((float)(rotation + (Math.PI / 4))));

            feelers[2].X = (int)(m_vPosition.X + feelerlength * Math.Sin((float)(rotation - (Math.PI / 4))));
            feelers[2].Y = (int)(m_vPosition.Y - feelerlength * Math.Cos((float)(rotation - (Math.PI / 4))));

        }
        /// <summary>
        /// This function updates the slice and radar sensors
        /// </summary>
        /// <param name="w"></param>
        /// <param name="agents"></param>
        public void UpdateSensors(ArrayList w, List<Agent> agents)
        {
            updateWallsensors(w);
            updateRadarAndSlice(agents);
        }
        /// <summary>
        /// Function that updates the feelers of the agent that senses walls.
        /// </summary>
        /// <param name="walls"></param>
        private void updateWallsensors(ArrayList walls)
        {
            
            Vector2 intersectPoint;
            for (int i = 0; i < feelers.Length; i++)
            {
                foreach (Wall w in walls)
                {
                    // Every wall is tested against each feeler. A hit is kept only when it is the
                    // first for this feeler or nearer than the one already kept.
                    if (intersectWall(w.m_rWall, feelers[i], i, out intersectPoint))
                    {
                        double distance = (intersectPoint - m_vPosition).Length();
                        if (!intersected[i] || distance < wallDistance[i])
                            wallDistance[i] = distance;
                        intersected[i] = true;
                    }

                    else
                    {
                        // Once a hit has been found for this feeler, a later wall that is missed
                        // must not reset the distance back to full length.
                        if (!intersected[i])
                        {
                            //if we haven't found an intersection scale feeler to it's full length
                            wallDistance[i] = feelerlength;
                        }
                    }
                }
                // The flag only carries across the walls within one pass. It is cleared here, so
                // the next call starts from full length again.
                intersected[i] = false;
            }
        }
        /// <summary>
        /// Function that updates the Slice and Radar agent's sensors
        /// by determining the angle the agent is with respect to the
        /// agent in its radar. Also able to tell the region the agent is in
        /// first region = in front
        /// second = to the left
        /// third = behind
        /// fourth = right
        /// </summary>
        /// <param name="agents"></param>
        private void updateRadarAndSlice(List<Agent> agents)
        {
            //finding sensor range/radar distance agents are 'seeing'
            ArrayList sensedAgents = new ArrayList();
            //temp list so we know how many distances
            List<Agent> agentlist = new List<Agent>();
            foreach (Agent a in agents)
            {
                // Only other agents strictly inside the sphere are counted. The list passed in can
                // include this agent itself, and its own position is the sphere centre.
                if (a != this && sphere.Contains(new Vector3(a.Pos, 0)) == ContainmentType.Contains)
                {
                    sensedAgents.Add(a.Pos);
                    agentlist.Add(a);
                }
            }
            int regionOne = 0, regionTwo = 0, regionThree = 0, regionFour = 0;
            
            
            if (sensedAgents.Count != 0)
            {
                int numSense = sensedAgents.Count;
                int place = 0;
                foreach (Vector2 sense in sensedAgents)
                {
                    //find out where agents are located in the radar in relation to the enemy.
                    // Do this by generating a vector 90 degrees from current heading and measure angle between sense agent and self
                    
                    Vector2 rotated = new Vector2((float)Math.Sin(rotation), -(float)Math.Cos(rotation));
                    Vector2 sensepos = new Vector2(sense.X - m_vPosition.X, sense.Y - m_vPosition.Y);
                    sensepos.Normalize();
                    // Acos of the dot product with the heading gives an unsigned angle from 0 to
                    // pi. The sign is then taken from the dot product with (cos, sin).
                    double angle = Math.Acos(rotated.X * sensepos.X + rotated.Y * sensepos.Y);
                    double test = sensepos.X * Math.Cos(rotation) + sensepos.Y * Math.Sin(rotation);
                    if (test > 0)
                        angle *= -1;
                    angle = MathHelper.ToDegrees((float)angle);

                    // agentAngle and agentDis have MAX_NUMAGENT slots. If more agents than that
                    // are sensed, the index runs past the end of the arrays.
                    agentAngle[place] = -1 * angle;

                    //update all the tis so they are in 360 degrees
                    if (angle < 0)
                        angle *= -1;

                    else
                        angle = 360 - angle;
                    
                    //calc agent agentDis
                    double dis = (new Vector2(sense.X - m_vPosition.X, sense.Y - m_vPosition.Y)).Length();

                    //update activation based off angles
                    if (angle < 45 || angle > 315)
                        regionOne++;
                    else if (angle >= 45 && angle < 135)
                        regionTwo++;
                    else if (angle >= 135 && angle < 225)
                        regionThree++;
                    else
                        regionFour++;

                    //tag agent

                    agentDis[place] = dis;
                    numSense--;
                    place++;
                }

            }

            //update activation level based offs sensors
            activation[0] = regionOne;
            activation[1] = regionTwo;
            activation[2] = regionThree;
            activation[3] = regionFour;
            //zero out remaining distances
            for (int i = sensedAgents.Count; i < agents.Count; i++)
            {
                agentAngle[i] = 0;
                agentDis[i] = 0;
            }
        }
        
        /// <summary>
        /// This function takes the 3 feeler rectangles and finds where all the intersections are located.
        /// </summary>
        /// <param name="w"></param>
        /// <param name="feeler"></param>
        /// <param name="index"></param>
        /// <param name="intersectPoint"></param>
        /// <returns></returns>
        public bool intersectWall(Rectangle w, Vector2 feeler, int index, out Vector2 intersectPoint)
        {
            //returns true if feeler intersects with wall, stores intersect point in intersecpoint

            bool hit = false;
            // When there is no hit, the point is left at the feeler tip. Only an edge crossing
            // closer than the tip replaces it.
            intersectPoint = feeler;

            Vector2 checkPoint;
            Vector2 dist = feeler - m_vPosition;
            Vector2 TopLeft = new Vector2(w.Left, w.Top);
            Vector2 TopRight = new Vector2(w.Right, w.Top);
            Vector2 BotLeft = new Vector2(w.Left, w.Bottom);
            Vector2 BotRight = new Vector2(w.Right, w.Bottom);
            if (intersectLine(feeler, TopLeft, TopRight, out checkPoint))
            {
                hit = true;
                Vector2 dis = checkPoint - m_vPosition;
                // Of the rectangle's four edges, the crossing nearest the agent is kept, because a
                // feeler can cross two edges.
                if (dis.Length() < dist.Length())
                {
                    intersectPoint = checkPoint;
                    dist = dis;
                }
            }

            if (intersectLine(feeler, TopRight, BotRight, out checkPoint))
            {
                hit = true;
                Vector2 dis = checkPoint - m_vPosition;
                if (dis.Length() < dist.Length())
                {
                    intersectPoint = checkPoint;
                    dist = dis;
                }
            }

            if (intersectLine(feeler, BotLeft, BotRight, out checkPoint))
            {
                hit = true;
                Vector2 dis = checkPoint - m_vPosition;
                if (dis.Length() < dist.Length())
                {
                    intersectPoint = checkPoint;
                    dist = dis;
                }
            }

            if (intersectLine(feeler, TopLeft, BotLeft, out checkPoint))
            {
                hit = true;
                Vector2 dis = checkPoint - m_vPosition;
                if (dis.Length() < dist.Length())
                {
                    intersectPoint = checkPoint;
                    dist = dis;
                }

            }

            return hit;
        }
        /// <summary>
        /// Function to find intersection between a line
        /// </summary>
        /// <param name="feeler"></param>
        /// <param name="wPoint1"></param>
        /// <param name="wPoint2"></param>
        /// <param name="intersect"></param>
        /// <returns></returns>
        public bool intersectLine(Vector2 feeler, Vector2 wPoint1, Vector2 wPoint2, out Vector2 intersect)
        {
            
            intersect = feeler;
            Vector2 dist = feeler - m_vPosition;

            Vector2 B = wPoint2 - wPoint1;
            // This is the 2D cross product of the feeler and the edge. It is zero when the two are
            // parallel, and then no single crossing point exists.
            float denomenator = dist.X * B.Y - dist.Y * B.X;
            if (denomenator == 0)
            {
                return false;
            }
            // http://en.wikipedia.org/wiki/Line-line_intersection
            float rr = ((dist.X) * (m_vPosition.Y - wPoint1.Y) - (dist.Y) * (m_vPosition.X - wPoint1.X)) / denomenator;
            float ss = ((B.X) * (m_vPosition.Y - wPoint1.Y) - (B.Y) * (m_vPosition.X - wPoint1.X)) / denomenator;

            //in a ccw detection line segment heading you would have 0 to 1 but in here it is
            // the max distance from feeler to other point
            if (rr >= 0 && rr <= 1 && ss >= 0 && ss <= 1)
            {
                intersect = m_vPosition + ss * dist;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Draw
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
        }
        /// <summary>
        /// When the agent updates, create a new set of feelers
        /// </summary>
        public void CreateFeelers()
        {
            //create agnle between left, right, and middle feeler
            Vector2 tip = Vector2.Zero;
            feelers = new Vector2[NUM_FEELERS];
            //distance from wall
            wallDistance = new double[NUM_FEELERS];
            intersected = new bool[NUM_FEELERS];
            tip.X = m_vPosition.X + (float)(feelerlength * Math.Sin(rotation));
            tip.Y = m_vPosition.Y - (float)(feelerlength * Math.Cos(rotation));
            feelers[0] = tip;
            tip.X = m_vPosition.X + (float)(feelerlength * Math.Sin(rotation + ((float)Math.PI / 4)));
            tip.Y = m_vPosition.Y - (float)(feelerlength * Math.Cos(rotation + ((float)Math.PI / 4)));
            feelers[1] = tip;
            tip.X = m_vPosition.X + (float)(feelerlength * Math.Sin(rotation - ((float)Math.PI / 4)));
            tip.Y = m_vPosition.Y - (float)(feelerlength * Math.Cos(rotation - ((float)Math.PI / 4)));
            feelers[2] = tip;
            
            for (int i = 0; i < feelers.Length; i++)
            {
                wallDistance[i] = feelerlength;
                intersected[i] = false;
            }
        }
        /// <summary>
        /// Based off which braain is active, has one of four state options
        /// move forward and backward, turn agent points as listed above
        /// cannot move into boundaries
        /// </summary>
        public void Move(Direction dir)
        {
            Vector2 currPos = m_vPosition;
            if (dir == Direction.FORWARD)
            {
                m_vPosition.X += speed * (float)Math.Sin(rotation);
                m_vPosition.Y -= speed * (float)Math.Cos(rotation);
                // Contains takes currentCell by ref, so it can change it. The move is kept only
                // when the new point is accepted; otherwise the position is put back.
                if (currentCell.Contains(ref currentCell, m_vPosition))
                {
                    // The sphere centre is moved by the same step as the position, so radar stays
                    // centred on the agent. It is changed only when the move is kept.
                    sphere.Center.X += speed * (float)Math.Sin(rotation);
                    sphere.Center.Y -= speed * (float)Math.Cos(rotation);
                }
                else
                {
                    //dont move
                    m_vPosition = currPos;
                }
            }
            else if (dir == Direction.REVERSE)
            {
                m_vPosition.X -= speed * (float)Math.Sin(rotation);
                m_vPosition.Y += speed * (float)Math.Cos(rotation);
                if (currentCell.Contains(ref currentCell, m_vPosition))
                {
                    sphere.Center.X -= speed * (float)Math.Sin(rotation);
                    sphere.Center.Y += speed * (float)Math.Cos(rotation);
                }
                else
                    m_vPosition = currPos;
                
            }
            if (dir == Direction.TURNRIGHT)
            {
                // MaxTurnRate of 0.07 rad is about 4 degrees per call. Rotation is kept roughly
                // within 0 to 2 pi.
                rotation += MaxTurnRate;
                    if (rotation > (float)(2 * Math.PI))
                        rotation -= (float)(2 * Math.PI);

                
            }
            else if (dir == Direction.TURNLEFT)
            {
                rotation -= MaxTurnRate;
                    if (rotation <= 0)
                        rotation += (float)(2 * Math.PI);
                
            }
           
        }

        /// <summary>
        /// used for path lisT
        /// </summary>
        /// <param name="target"></param>
        public void calculatePath(Entity target)
        {

            // FindPath replaces the whole path. It uses the cells that both this agent and the
            // target hold right now.
            path = pathfind.FindPath(currentCell, target.currentCell, target.Pos);
        }

        /// <summary>
        /// Enemy only state
        /// State that makes robots align towards target if in frotn and move towards
        /// if they are not in front of target, they rotate towards targets
        /// </summary>
        /// <param name="targetPos"></param>
        public void Seek(Vector2 targetPos)
        {
            Vector2 rotated = new Vector2((float)Math.Sin(rotation), -(float)Math.Cos(rotation));

            Vector2 dist = targetPos - Pos;
            dist.Normalize();
            double angle = Math.Acos(rotated.X * dist.X + rotated.Y * dist.Y);

            double test = dist.X * Math.Cos(rotation) + dist.Y * Math.Sin(rotation);
            if (test > 0)
                angle *= -1;

            // The sign is flipped so that a positive angle means turn right, matching RotateTo.
            angle *= -1;

            // The agent moves forward only when the target is within pi/12, which is 15 degrees
            // either side of the heading. Otherwise it turns one step this call.
            if (-1 * seekAngle < angle && angle < seekAngle)
            {
                Move(Direction.FORWARD);
            }
            
            else
            {
                this.RotateTo(angle);
            }

        }
        /// <summary>
        /// Single action that rotates agent
        /// </summary>
        /// <param name="angle"></param>
        private void RotateTo(double angle)
        {
            //rotate right
            if (angle > 0)
                Move(Direction.TURNRIGHT);
            else //rotate left
                if (angle < 0)
                    Move(Direction.TURNLEFT);

        }

        //update state
        protected void SwitchState(State state)
        {
            currentstate = state;
        }

        //compare states
        public bool On(State state)
        {
            if (state == currentstate)
                return true;
            else
                return false;
        }
    }
}
