// The host: does Unity's part for the game's scripts (builds the scenes, runs frames, takes typed commands).
using System;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Engine.Step();
		Console.WriteLine("host ready");
	}
}
