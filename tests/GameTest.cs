using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example program as a user does, each test in a fresh save folder, and gives it the
/// same commands; every start begins with fresh static state, as a new process would.
/// </summary>
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// Every static field of the game and the stand-ins as it was before the first start, as a fresh
    /// process has it.
    /// </summary>
    private static readonly List<(FieldInfo Field, object Value)> freshStatics = new[] { typeof(AdsManager), typeof(Engine) }
        .SelectMany(type => type.Assembly.GetTypes()).Where(type => !type.ContainsGenericParameters)
        .SelectMany(type => type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(field => !field.IsLiteral && !field.IsInitOnly).Select(field => (field, field.GetValue(null))).ToList();

    private readonly string folder = Path.Combine(Path.GetTempPath(), "zombie-shooter-test-" + Guid.NewGuid());
    private readonly TextWriter console = Console.Out;

    protected string Start(params string[] args)
    {
        // Values are put back as they were; an object (a list of objects, say) is made anew, empty.
        foreach ((FieldInfo field, object value) in freshStatics)
            field.SetValue(null, value is null or ValueType or string ? value : Activator.CreateInstance(field.FieldType));
        return Output(() => Program.Start(args.Prepend(folder).ToArray()));
    }

    protected string Do(params string[] commands)
    {
        return Output(() => Array.ForEach(commands, command => Program.Execute(command)));
    }

    protected string Quit()
    {
        return Output(() => Program.Play(new StringReader("quit")));
    }

    protected string ToMenu()
    {
        return Do("wait 2", "press TapToContinue");
    }

    /// <summary>From the splash screen into level number (1 to 3), with the levels up to it unlocked.</summary>
    protected string ToLevel(int number)
    {
        string output = ToMenu();
        GameManager_Game.Instance.UnlockedLevel = Math.Max(number, GameManager_Game.Instance.UnlockedLevel);
        return output + Do("press Play", "press Level " + number, "press Start");
    }

    private string Output(Action action)
    {
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    public void Dispose()
    {
        if (Directory.Exists(folder))
            Directory.Delete(folder, true);
    }
}
