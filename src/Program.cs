namespace ShadowTest
{
	static class Program
	{
		static void Main(string[] args)
		{
			// Create the game and run it.            
			using (Game1 game = new Game1()) {
				game.Run();
			}
		}
	}
}
