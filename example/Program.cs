using System;
using System.Collections.Generic;

/// <summary>
/// The start: does the Unity host's part for one scene. Usage:
///   dotnet run --project example -- tester|moderator|participant|uploader [options]
/// Options: --questions URL (question set the server loads), --url ADDRESS (the page address), --frames N, --users N,
/// --trials N (tester).
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length == 0)
        {
            Console.Error.WriteLine("usage: example <tester|moderator|participant|uploader> [file] [--questions URL] [--url ADDRESS] [--frames N] [--users N] [--trials N]");
            return 2;
        }
        var options = new Dictionary<string, string>();
        var positional = new List<string>();
        for (int i = 1; i < args.Length; i++)
        {
            if (args[i].StartsWith("--") && i + 1 < args.Length) { options[args[i].Substring(2)] = args[++i]; }
            else { positional.Add(args[i]); }
        }
        switch (args[0])
        {
            case "tester":
                TesterScene.Build(options).Run(int.Parse(Host.Option(options, "frames", "900")));
                return 0;
            case "moderator":
                Host.Interactive(ModeratorScene.Build(options).Command);
                return 0;
            case "participant":
                Host.Interactive(ParticipantScene.Build(options).Command);
                return 0;
            case "uploader":
                UploaderScene.Build(positional.Count > 0 ? positional[0] : null, options).Run();
                return 0;
            default:
                Console.Error.WriteLine($"unknown scene: {args[0]}");
                return 2;
        }
    }
}
