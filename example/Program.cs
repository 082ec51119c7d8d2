using System;

namespace Example
{
	// Usage: dotnet run --project example -- SCENE < input.txt
	public static class Program
	{
		public static void Main(string[] args)
		{
			new Host(args.Length > 0 ? args[0] : Scenes.Main).Run(Console.In);
		}
	}
}
