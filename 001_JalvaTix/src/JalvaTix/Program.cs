/*
 * Opens a 640 by 480 window that Direct3D renders into, drawing one triangle on a dark blue
 * background. The constructor builds the device and camera before the first paint. Each paint
 * draws, presents and then invalidates the form, so redrawing repeats for as long as the window is
 * open.
 */
using System;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX;
using System.Windows.Forms;
using System.Drawing;


namespace JalvaTix
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
           System.Windows.Forms.Application.Run( new GTWindow() );
        }


    }

    public class GTWindow : Form
    {
        private Microsoft.DirectX.Direct3D.Device d3dRenderer = null;
		 
		public GTWindow()
		 {
			 
			  ClientSize = new Size(640, 480);
			  // Opaque and AllPaintingInWmPaint stop WinForms from erasing the background, which
			  // would otherwise flicker over the Direct3D output.
			  SetStyle(ControlStyles.UserPaint | ControlStyles.Opaque | ControlStyles.AllPaintingInWmPaint, true);
			  InitD3D();
		 }
		 public void InitD3D()
		 {
		 PresentParameters presentParams = new PresentParameters();
			 presentParams.Windowed = true;
			 presentParams.BackBufferCount = 1;
			 presentParams.SwapEffect = SwapEffect.Flip;
			 presentParams.BackBufferFormat =  Format.Unknown;
			 d3dRenderer = new Device(0, DeviceType.Hardware, this, CreateFlags.HardwareVertexProcessing, presentParams); d3dRenderer.Transform.Projection = Matrix.PerspectiveFovLH((float)Math.PI/4, (float)this.Width/this.Height,1f,150f); 
			 d3dRenderer.Transform.View = Matrix.LookAtLH(new Vector3(0f, 0.0f, 6f), new Vector3(0f, 0.0f, 0f), new Vector3(0f, 1.0f, 0f));
			 // The position-only vertices carry no normals, so lighting is switched off to draw
			 // them unshaded.
			 d3dRenderer.RenderState.Lighting = false;
		 }
		 protected override void OnPaint(PaintEventArgs e)
		 {
			 CustomVertex.PositionOnly[] vertices = new CustomVertex.PositionOnly[3];
			 vertices[0].Position = new Vector3(0f,1f,0f);
			 vertices[1].Position = new Vector3(-1f,0f,0f);
			 vertices[2].Position = new Vector3(1f,0f,0f);
			 d3dRenderer.Clear(ClearFlags.Target, Color.DarkSlateBlue, 1f, 0);
			 d3dRenderer.BeginScene();
			 d3dRenderer.VertexFormat = CustomVertex.PositionOnly.Format;
			 d3dRenderer.DrawUserPrimitives(PrimitiveType.TriangleList, 1, vertices);
			 d3dRenderer.EndScene();
			 d3dRenderer.Present();
			 // Queuing another paint here makes OnPaint run again, which drives the continuous
			 // render loop.
			 this.Invalidate();
		 }
		 
		 

    }

}
