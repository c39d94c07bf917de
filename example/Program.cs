// Stands in for the engine that hosts the play scene, which can't run here: it sets the stage, puts
// the role's login data where the server would, connects the game client to the server stand-in,
// creates the PlayZone and hands it each line of standard input, as the engine hands on a message
// or a click. It reaches the scene's protected members by name, as the engine does.
using System;
using System.Linq;
using System.Reflection;
using Server;
using Server.Data;
using AldaRix.GameFramework;
using AldaRix.GameFramework.Logic;
using AldaRix.GameFramework.Network;
using AldaRix.GameEngine.SilverLight;

// Turns each line of standard input into one action on the PlayZone, chosen by its words. "map"
// sets the scene class, and "set" writes a field reached by a dotted path from the zone. "<part>
// pick k=v ..." raises a part's selection, and "<window> close" asks a window's close handler. Any
// other first word names a PlayZone method. Errors are caught line by line, so one bad line does
// not end the run. After every line, whether it worked or not, it prints the zone's windows and
// the hints and messages added since the previous line.
const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

Global.GlobalMainWindow = new Canvas { Width = 1280, Height = 720 };
Global.Data.FriendDataList.Add(new FriendData { DbID = 11, OtherRoleName = "Amy", FriendType = (int)FriendTypes.Friend });
Global.Data.FriendDataList.Add(new FriendData { DbID = 12, OtherRoleName = "Bob", FriendType = (int)FriendTypes.Block });
Global.Data.SkillDataList.Add(new SkillData { SkillID = 100, Degree = 50, NextLevelDegree = 50 });
GameInstance.Game.Connection = new GameServer();
PlayZone zone = new PlayZone();
int hints = 0, messages = 0;

FieldInfo Field(object owner, string name)
{
	// Looks only at the owner's runtime type, so a private field declared in a base class is not
	// found; an unknown name throws.
	return owner.GetType().GetField(name, Members) ?? throw new ArgumentException("unknown name: " + name);
}

object Get(object owner, string name)
{
	// A null value throws, so a "set" path cannot pass through a field that is still unset.
	return Field(owner, name).GetValue(owner) ?? throw new ArgumentException(name + " is null");
}

// Converts by target type: "a,b" for string[] gives two items, an enum parses by name, object
// keeps the text, and "12" for int becomes 12 through Convert.ChangeType.
object Value(string text, Type type)
{
	if (typeof(string[]) == type) return text.Split(',');
	if (type.IsEnum) return Enum.Parse(type, text);
	return typeof(object) == type ? text : Convert.ChangeType(text, type);
}

string line;
while (null != (line = Console.ReadLine()))
{
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (0 == words.Length) continue;
	Console.WriteLine("> " + line);
	try
	{
		if ("map" == words[0])
		{
			Global.Data.MapSceneUIClass = Enum.Parse<SceneUIClasses>(words[1]);
		}
		else if ("set" == words[0])
		{
			string[] path = words[1].Split('.');
			object owner = zone;
			// For "set a.b.c 5" this walks a, then b, from the zone, and the next step writes 5
			// into c as c's type.
			foreach (string name in path.SkipLast(1)) owner = Get(owner, name);
			FieldInfo field = Field(owner, path[^1]);
			field.SetValue(owner, Value(words[2], field.FieldType));
		}
		else if (1 < words.Length && "pick" == words[1])
		{
			dynamic part = Get(zone, words[0]);
			DPSelectedItemEventArgs e = new DPSelectedItemEventArgs();
			// Splitting at the first '=' only keeps any later '=' inside the value; a word without
			// '=' has no pair[1], so the line fails.
			foreach (string[] pair in words.Skip(2).Select(w => w.Split('=', 2)))
			{
				FieldInfo field = Field(e, pair[0]);
				field.SetValue(e, Value(pair[1], field.FieldType));
			}
			// The part itself is passed as the sender.
			part.DPSelectedItem(part, e);
		}
		else if (1 < words.Length && "close" == words[1])
		{
			GChildWindow win = (GChildWindow)Get(zone, words[0]);
			Console.WriteLine("close " + (win.ChildWindowClose(win, EventArgs.Empty) ? "done" : "refused"));
		}
		else
		{
			MethodInfo method = typeof(PlayZone).GetMethod(words[0], Members) ?? throw new ArgumentException("unknown name: " + words[0]);
			// Word i+1 feeds parameter i; parameters with no word get their declared default
			// value.
			method.Invoke(zone, method.GetParameters().Select(p => p.Position + 1 < words.Length ? Value(words[p.Position + 1], p.ParameterType) : p.DefaultValue).ToArray());
		}
	}
	catch (Exception ex)
	{
		// Invoke wraps an exception thrown inside the method, so the inner one is shown.
		Console.WriteLine((ex.InnerException ?? ex).Message);
	}

	foreach (GChildWindow win in zone.Root.Children)
	{
		Console.WriteLine($"  window {win.Title} visible={win.Visibility} left={win.Left} top={win.Top} size={win.Width}x{win.Height} z={win.ZIndex} part={win.BodyPresenter.Children.FirstOrDefault()?.GetType().Name}");
	}
	// hints and messages count the entries already printed, so each one appears only once.
	for (; hints < Super.Hints.Count; hints++) Console.WriteLine("  hint " + Super.Hints[hints]);
	for (; messages < GGameInfocs.Messages.Count; messages++) Console.WriteLine("  message " + GGameInfocs.Messages[messages]);
}
