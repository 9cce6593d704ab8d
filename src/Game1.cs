/*
 * Bounces a texture around the window, reversing direction at the client-area edges, and draws it
 * over a cleared background each frame. OnStarting loads the texture and sprite batch and
 * subscribes to device resets, after which the reset handler disposes and reloads both. Update
 * moves the sprite before updating components, and Draw skips the frame when the device cannot be
 * ensured.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Components;

namespace ShadowTest
{
	class Game1 : Microsoft.Xna.Framework.Game
	{
		private GraphicsComponent graphics;
		private Texture2D myTexture;
		private int spriteX;
		private int spriteY;
		private SpriteBatch spriteBatch;
		/// <summary>
		/// Pixels moved per update; the sign gives the direction and is flipped at each edge.
		/// </summary>
		int m_dSpriteHorizSpeed = 1;
		int m_dSpriteVertSpeed = 1;
		
		void InitializeComponent()
		{
			// Create the graphics device
			this.graphics = new GraphicsComponent();
			this.GameComponents.Add(this.graphics);
		}
		public Game1()
		{
			InitializeComponent();
		}
		
		protected override void OnStarting()
		{
			base.OnStarting();
			
			graphics.GraphicsDevice.DeviceReset += GraphicsDevice_DeviceReset;

			// Load the resources for the game
			LoadResources();
		}

		void GraphicsDevice_DeviceReset(object sender, EventArgs e)
		{
			// When the device resets, we need to reload the resources as well.
			myTexture.Dispose();
			spriteBatch.Dispose();
			LoadResources();
		}

		private void LoadResources()
		{
			myTexture = Texture2D.FromFile(graphics.GraphicsDevice, "img017_edited-1.jpg", 320, 240);
			spriteBatch = new SpriteBatch(graphics.GraphicsDevice);
		}
		
		protected override void Update()
		{
			// Update the game components
			UpdateSprite();
			UpdateComponents();
		}

		private void UpdateSprite()
		{
			spriteX += m_dSpriteHorizSpeed;
			spriteY += m_dSpriteVertSpeed;
			
			// The maximum keeps the whole texture inside the client area, e.g. a client width of
			// 640 with a 320-wide texture gives spriteMaxX 320.
			int spriteMaxX = Window.ClientWidth - myTexture.Width;
			int spriteMinX = 0;
			int spriteMaxY = Window.ClientHeight - myTexture.Height;
			int spriteMinY = 0;
			// An overshoot is clamped back to the edge and the speed negated: at speed 1, spriteX
			// 321 against a maximum of 320 becomes 320 with speed -1.
			if( spriteX > spriteMaxX ) {
				m_dSpriteHorizSpeed *= -1;
				spriteX = spriteMaxX;
			}
			else if( spriteX < spriteMinX ) {
				m_dSpriteHorizSpeed *= -1;
				spriteX = spriteMinX;
			}
			
			if( spriteY > spriteMaxY ) {
				m_dSpriteVertSpeed *= -1;
				spriteY = spriteMaxY;
			}
			else if( spriteY < spriteMinY ) {
				m_dSpriteVertSpeed *= -1;
				spriteY = spriteMinY;
			}
		}
		
		protected override void Draw()
		{
			// Ensure the device has not been lost
			if( !graphics.EnsureDevice() )
				return;
			
			// Clear the screen
			graphics.GraphicsDevice.Clear(Color.CornflowerBlue);
			
			// Draw the game components
			graphics.GraphicsDevice.BeginScene();
			// The sprite is drawn before DrawComponents, so components render on top of it.
			spriteBatch.Begin();
			spriteBatch.Draw(myTexture, new Rectangle(spriteX, spriteY, myTexture.Width, myTexture.Height), Color.White);
			spriteBatch.End();
			DrawComponents();
			graphics.GraphicsDevice.EndScene();
			graphics.GraphicsDevice.Present();
		}
	}
}
