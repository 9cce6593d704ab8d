// Stand-in for the XNA Game Studio Express framework: only what src/ calls, on Windows Forms and System.Drawing.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using D = System.Drawing;
using Microsoft.Xna.Framework.Components;

namespace Microsoft.Xna.Framework
{
	/// <summary>
	/// Run gives each component a device over the window in OnStarting, then a 16 ms Windows Forms
	/// timer calls Update and Draw; drawing goes to a bitmap back buffer that Present copies to the
	/// window, and EnsureDevice replaces it on resize.
	/// </summary>
	public struct Rectangle
	{
		internal D.Rectangle Value;
		public Rectangle(int x, int y, int width, int height) { Value = new D.Rectangle(x, y, width, height); }
	}

	public struct Color
	{
		internal D.Color Value;
		public static readonly Color CornflowerBlue = new Color { Value = D.Color.CornflowerBlue };
		public static readonly Color White = new Color { Value = D.Color.White };
	}

	public class GameWindow : Form
	{
		public int ClientWidth => ClientSize.Width;
		public int ClientHeight => ClientSize.Height;
	}

	public class Game : IDisposable
	{
		public List<GraphicsComponent> GameComponents { get; } = new List<GraphicsComponent>();
		public GameWindow Window { get; } = new GameWindow { ClientSize = new D.Size(800, 600) };

		public void Run()
		{
			OnStarting();
			using (Timer timer = new Timer { Interval = 16 }) {
				timer.Tick += (sender, e) => { Update(); Draw(); };
				timer.Start();
				Application.Run(Window);
			}
		}

		protected virtual void OnStarting()
		{
			foreach (GraphicsComponent component in GameComponents)
				component.GraphicsDevice = new Graphics.GraphicsDevice(Window);
		}

		protected virtual void Update() { }
		protected virtual void Draw() { }
		protected void UpdateComponents() { }
		protected void DrawComponents() { }
		public void Dispose() { Window.Dispose(); }
	}
}

namespace Microsoft.Xna.Framework.Components
{
	public class GraphicsComponent
	{
		public Graphics.GraphicsDevice GraphicsDevice { get; internal set; }

		public bool EnsureDevice()
		{
			D.Size size = GraphicsDevice.Window.ClientSize;
			if( size.Width == 0 || size.Height == 0 )
				return false;
			if( size != GraphicsDevice.BackBuffer.Size )
				GraphicsDevice.Reset();
			return true;
		}
	}
}

namespace Microsoft.Xna.Framework.Graphics
{
	public class GraphicsDevice
	{
		internal readonly Form Window;
		internal D.Bitmap BackBuffer;
		public event EventHandler DeviceReset;

		internal GraphicsDevice(Form window)
		{
			Window = window;
			BackBuffer = new D.Bitmap(window.ClientSize.Width, window.ClientSize.Height);
		}

		internal void Reset()
		{
			BackBuffer.Dispose();
			BackBuffer = new D.Bitmap(Window.ClientSize.Width, Window.ClientSize.Height);
			DeviceReset?.Invoke(this, EventArgs.Empty);
		}

		public void Clear(Color color)
		{
			using (D.Graphics graphics = D.Graphics.FromImage(BackBuffer))
				graphics.Clear(color.Value);
		}

		public void BeginScene() { }
		public void EndScene() { }

		public void Present()
		{
			using (D.Graphics graphics = Window.CreateGraphics())
				graphics.DrawImage(BackBuffer, 0, 0);
		}
	}

	public class Texture2D
	{
		internal D.Bitmap Image;
		public int Width => Image.Width;
		public int Height => Image.Height;
		public void Dispose() { Image.Dispose(); }

		public static Texture2D FromFile(GraphicsDevice device, string filename, int width, int height)
		{
			using (D.Image image = D.Image.FromFile(filename))
				return new Texture2D { Image = new D.Bitmap(image, width, height) };
		}
	}

	public class SpriteBatch
	{
		readonly D.Bitmap target;
		D.Graphics graphics;

		public SpriteBatch(GraphicsDevice device) { target = device.BackBuffer; }
		public void Begin() { graphics = D.Graphics.FromImage(target); }
		/// <summary>
		/// Color is ignored here, unlike XNA, where it tints the texture.
		/// </summary>
		public void Draw(Texture2D texture, Rectangle rectangle, Color color) { graphics.DrawImage(texture.Image, rectangle.Value); }
		public void End() { graphics.Dispose(); }
		public void Dispose() { }
	}
}
