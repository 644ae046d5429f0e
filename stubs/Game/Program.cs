// Stand-in for a game that the launcher starts: prints the arguments it was started with.
using System;

static class Program
{
  static void Main(string[] args) { Console.WriteLine("[Game] started with " + string.Join(" ", args)); }
}
