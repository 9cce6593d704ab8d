/*
 * Drives Game1 by calling OnStarting, Update and Draw directly through a subclass instead of Run's
 * timer loop, then reads the back-buffer bitmap to find the sprite and to check that a resize
 * rebuilds it.
 */
using System.Drawing;
using Xunit;

namespace ShadowTest.Tests
{
	public class Game1Tests
	{
		class TestGame : Game1
		{
			public Bitmap BackBuffer => GameComponents[0].GraphicsDevice.BackBuffer;
			public void Start() { OnStarting(); }

			public void Frames(int count)
			{
				for( int i = 0; i < count; i++ ) {
					Update();
					Draw();
				}
			}
		}

		/// <summary>
		/// Matches when (x, y) is white and the pixels to its left and above it are CornflowerBlue,
		/// which marks the sprite's top-left corner; x and y must be at least 1.
		/// </summary>
		static void AssertSpriteAt(TestGame game, int x, int y)
		{
			Assert.Equal(Color.CornflowerBlue.ToArgb(), game.BackBuffer.GetPixel(x - 1, y).ToArgb());
			Assert.Equal(Color.CornflowerBlue.ToArgb(), game.BackBuffer.GetPixel(x, y - 1).ToArgb());
			Assert.Equal(Color.White.ToArgb(), game.BackBuffer.GetPixel(x, y).ToArgb());
		}

		[Fact]
		public void SpriteBouncesOffEachEdge()
		{
			using (TestGame game = new TestGame()) {
				game.Window.ClientSize = new Size(330, 250);
				game.Start();
				game.Frames(12);
				AssertSpriteAt(game, 9, 9);
				game.Frames(11);
				AssertSpriteAt(game, 1, 1);
			}
		}

		[Fact]
		public void ResizeResetsDeviceAndReloads()
		{
			using (TestGame game = new TestGame()) {
				game.Start();
				game.Frames(1);
				game.Window.ClientSize = new Size(400, 300);
				game.Frames(1);
				Assert.Equal(new Size(400, 300), game.BackBuffer.Size);
				AssertSpriteAt(game, 2, 2);
				game.Window.ClientSize = Size.Empty;
				game.Frames(1);
				AssertSpriteAt(game, 2, 2);
			}
		}
	}
}
