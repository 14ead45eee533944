// The host: does Unity's part for the game's scripts (builds the scenes, runs frames, takes typed commands).
public static class Program
{
	public static void Main(string[] args)
	{
		Commands.Start(true);
		Commands.Run(System.Console.In, System.Console.Out, System.Console.IsInputRedirected);
	}
}
