using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using AlienHunter.Graph;

namespace AlienHunter
{
    class Draw
    {
        private GraphicsDevice m_graphicDevice;
        BasicEffect basicEffect; // threre's alot of useful effects in this class, but we only need basic as of right now

        VertexPositionColor[] pList; // holds a list of points
        short[] Indices; //holds a list of of indices pointing to vertices
        VertexPositionColor[] vertices;
        short[] lineStripIndices;

        public Draw(GraphicsDevice graphicsdevice)
        {
            m_graphicDevice = graphicsdevice;
            basicEffect = new BasicEffect(graphicsdevice);
            basicEffect.VertexColorEnabled = true; //we need to enable a vertex color. normal basiceffect uses texture usually
            // This maps pixel coordinates straight to the screen, with y running down from the
            // top, so vertices can use sprite-space positions. Z must lie between 0 and 1.
            basicEffect.Projection = Matrix.CreateOrthographicOffCenter(
                     0f,                                                                //left of screen
                     graphicsdevice.Viewport.Width,             // right of screen
                     graphicsdevice.Viewport.Height,           //bottom of screen
                    0f,                                                  //top of screen
                     0f,              //we never use 3D with 2D, so we have a "default" frontmost 3d value
                    1f);
        }

        public void drawPath(List<Vector2> path, Vector2 start, Color color)
        {
            Vector2 first = start;
            
            // A null path draws nothing. Otherwise a chain of lines runs from start through each
            // point in order.
            if (path != null)
            {
                foreach (Vector2 next in path)
                {
                    DrawLine(first, next, color);
                    first = next;
                }
            }

        }

        public void DrawCircle(float Radius, Vector2 Position)
        {
            // 121 points at 3-degree steps make 360 degrees. The last point repeats the first,
            // which closes the strip with 120 segments.
            vertices = new VertexPositionColor[121];
            lineStripIndices = new short[121];

            for (int i = 0; i < 121; i++)
            {
                float angle = 3 * (i * (float)Math.PI / 180);  //3 degrees
                float x = Radius * (float)Math.Cos(angle);
                float y = Radius * (float)Math.Sin(angle);

                x = x + Position.X;
                y = y + Position.Y;

                vertices[i] = new VertexPositionColor(new Vector3(x, y, 0), Color.Blue);
                lineStripIndices[i] = (short)i;
            }

            foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
            {
                pass.Apply();
                // A line strip of 121 vertices draws 120 primitives.
                m_graphicDevice.DrawUserIndexedPrimitives(PrimitiveType.LineStrip,
                                                          vertices, 0, 121,
                                                         lineStripIndices, 0, 120);
            }
        } 

         //simple function to draw a straight line to the viewport
        public void DrawLine(float x1, float y1, float x2, float y2, Color color)
        {
            // New arrays are made on every call, so each line allocates.
            pList = new VertexPositionColor[2];
            Indices = new short[2]; // holds a list of of indices pointing to vertices

            pList[0] = new VertexPositionColor(Vector3.Zero, color); //new vertex can only be constructed 1 whole vertex at a time. can't pass whole array
            pList[1] = new VertexPositionColor(Vector3.Zero, color); //here we create 2 vertcies of the given color, with 0 position

            Indices[0] = 0;   //to put it plainly, we create a list of random indices that point to points within
            Indices[1] = 1;  //the array, so we can draw them in the correct order

            //set points to our list
            pList[0].Position.X = x1;
            pList[0].Position.Y = y1;
            pList[1].Position.X = x2;
            pList[1].Position.Y = y2;

            //these bascially conglomerate the list and indices and send it to the graphics card
            foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
            {
                pass.Apply();
                // A line list of 2 vertices is exactly one primitive.
                m_graphicDevice.DrawUserIndexedPrimitives(
                PrimitiveType.LineList, pList, 0, 2, Indices, 0, 1);
            }
        }

        public void DrawCells(NaviMesh mesh)
        {
            // Each cell is taken as a triangle, so exactly three edges are drawn from vertices 0,
            // 1 and 2.
            for (int i = 0; i < mesh.count; i++)
            {
                DrawLine(mesh.m_navimesh[i].vertices[0].X, mesh.m_navimesh[i].vertices[0].Y,  mesh.m_navimesh[i].vertices[1].X, mesh.m_navimesh[i].vertices[1].Y, Color.White);
                DrawLine(mesh.m_navimesh[i].vertices[2].X, mesh.m_navimesh[i].vertices[2].Y, mesh.m_navimesh[i].vertices[1].X, mesh.m_navimesh[i].vertices[1].Y, Color.White);
                DrawLine(mesh.m_navimesh[i].vertices[0].X, mesh.m_navimesh[i].vertices[0].Y, mesh.m_navimesh[i].vertices[2].X, mesh.m_navimesh[i].vertices[2].Y, Color.White);
            }
        }
        //as above, but takes points and converts to x and y
        public void DrawLine(Vector2 point1, Vector2 point2, Color color)
        {
            pList = new VertexPositionColor[2];
            Indices = new short[2]; // holds a list of of indices pointing to vertices

            pList[0] = new VertexPositionColor(Vector3.Zero, color); //new vertex can only be constructed 1 whole vertex at a time. can't pass whole array
            pList[1] = new VertexPositionColor(Vector3.Zero, color); //here we create 2 vertcies of the given color, with 0 position

            Indices[0] = 0;   //to put it plainly, we create a list of random indices that point to points within
            Indices[1] = 1;  //the array, so we can draw them in the correct order

            //set points to our list
            pList[0].Position = new Vector3(point1, 0.0f);
            pList[1].Position = new Vector3(point2, 0.0f);

            //these bascially conglomerate the list and indices and send it to the graphics card
            foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
            {
                pass.Apply();
                m_graphicDevice.DrawUserIndexedPrimitives(
                PrimitiveType.LineList, pList, 0, 2, Indices, 0, 1);
            }
        }
    }
}
