/************\
* Renderer.cs *
\************/
using System;
using System.Windows.Forms;
using System.Drawing;
using CsGL.OpenGL;
using System.Drawing.Imaging;

namespace OpenGL
{
    /// <summary>
    /// An OpenGL control that draws one fixed triangle each frame and closes the application when Q
    /// is pressed.
    /// </summary>
    public class Renderer : OpenGLControl
    {
        public Renderer()
        {
            // Key presses reach HandleInput only while this control has keyboard focus.
            this.KeyDown += new KeyEventHandler(HandleInput);
        }

        public override void glDraw()
        {
            CsGL.OpenGL.OpenGL.glClear((uint)(CsGL.OpenGL.OpenGL.GL_COLOR_BUFFER_BIT | CsGL.OpenGL.OpenGL.GL_DEPTH_BUFFER_BIT));
            // Replace the current matrix with the identity matrix and
            // start drawing.
            CsGL.OpenGL.OpenGL.glLoadIdentity();
            // The camera sits at z = 6 looking at the origin with y up, so the triangle at z = 0
            // is 6 units away, inside the 1 to 150 depth range set in OnSizeChanged.
            CsGL.OpenGL.GLU.gluLookAt(0, 0, 6, 0, 0, 0, 0, 1, 0);

            CsGL.OpenGL.OpenGL.glBegin(CsGL.OpenGL.OpenGL.GL_TRIANGLES);

            // The apex is at the top centre and the base spans x from -1 to 1 along the x axis.
            CsGL.OpenGL.OpenGL.glVertex3f(0.0f, 1.0f, 0.0f);
            CsGL.OpenGL.OpenGL.glVertex3f(-1.0f, 0.0f, 0.0f);
            CsGL.OpenGL.OpenGL.glVertex3f(1.0f, 0.0f, 0.0f);

            CsGL.OpenGL.OpenGL.glEnd();

            SwapBuffer();
        }

        protected override void InitGLContext()
        {
        
        }
        
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            // Reset the current viewport.
            CsGL.OpenGL.OpenGL.glViewport(0, 0, Size.Width, Size.Height);

            // Reset the projection matrix.
            CsGL.OpenGL.OpenGL.glMatrixMode(CsGL.OpenGL.OpenGL.GL_PROJECTION);
            CsGL.OpenGL.OpenGL.glLoadIdentity();
            // Math.Max keeps the aspect ratio defined when the height is zero; an 800 by 600
            // control gives 800 / 600 ≈ 1.33.
            CsGL.OpenGL.GLU.gluPerspective(45, (double)Size.Width / Math.Max(Size.Height, 1), 1, 150);

            // Switch to model view and reset it.
            CsGL.OpenGL.OpenGL.glMatrixMode(CsGL.OpenGL.OpenGL.GL_MODELVIEW);
            // glDraw relies on the model view matrix being current when it calls glLoadIdentity.
            CsGL.OpenGL.OpenGL.glLoadIdentity();
        }
       
        protected void HandleInput(Object Sender, KeyEventArgs key)
        {
            // Every key other than Q is ignored.
            if (key.KeyCode == Keys.Q)
            {
                System.Windows.Forms.Application.Exit();
            }
        }
    }
}
