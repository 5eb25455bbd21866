/*
 * Runs the blade without the game and prints its state each frame. Arguments holding '=' serve
 * both as the blade's attribute values and as host options (frames, player, flagAt); the rest are
 * "x,y" points, the first its position and the rest its nodes. Main loads the module, builds the
 * map data and creates the blade through Place. It then adds the blade and an optional player to a
 * Level, steps that level, and unloads the module at the end.
 */
using System.Globalization;
using System.Reflection;
using Celeste;
using Celeste.Mod;
using Celeste.Mod.Entities;
using Celeste.Mod.TheArtOfWar;
using Microsoft.Xna.Framework;
using Monocle;

namespace TheArtOfWar.Example;

/// <summary>
/// Does the host's part: loads the module, places the blade and runs the frames.
/// </summary>
public static class Host
{
	/// <summary>
	/// Creates, fills and loads the module as the loader does.
	/// </summary>
	public static EverestModule LoadModule()
	{
		EverestModule module = new TheArtOfWarModule();
		module._Settings = (EverestModuleSettings)Activator.CreateInstance(module.SettingsType);
		module._Session = (EverestModuleSession)Activator.CreateInstance(module.SessionType);
		module._SaveData = (EverestModuleSaveData)Activator.CreateInstance(module.SaveDataType);
		module.Load();
		return module;
	}

	/// <summary>
	/// Constructs the class whose [CustomEntity] carries the map's entity name.
	/// </summary>
	public static Entity Place(string name, EntityData data, Vector2 offset) => (Entity)Activator.CreateInstance(typeof(TheArtOfWarModule).Assembly.GetTypes()
		.Single(type => type.GetCustomAttribute<CustomEntityAttribute>()?.IDs.Contains(name) == true), data, offset);

	private static Vector2 Point(string text)
	{
		// Needs "x,y" with '.' as the decimal point in any culture; "100,50" gives (100, 50), and
		// text without a comma throws at xy[1].
		float[] xy = text.Split(',').Select(number => float.Parse(number, CultureInfo.InvariantCulture)).ToArray();
		return new Vector2(xy[0], xy[1]);
	}

	public static void Main(string[] args)
	{
		// Only the text between the first and second '=' is kept, so "a=b=c" maps a to b; a
		// repeated key throws.
		Dictionary<string, string> given = args.Where(arg => arg.Contains('=')).ToDictionary(arg => arg.Split('=')[0], arg => arg.Split('=')[1]);
		Vector2[] points = args.Where(arg => !arg.Contains('=')).Select(Point).ToArray();
		EverestModule module = LoadModule();
		Console.WriteLine($"loaded, log level {Logger.Levels[nameof(TheArtOfWarModule)]}");
		// Host options land in Values too, as strings that EntityData converts when read; with no
		// point argument, points[0] throws.
		EntityData data = new() { Position = points[0], Nodes = points[1..], Values = given.ToDictionary(pair => pair.Key, pair => (object)pair.Value) };
		var blade = (TrackStarMultinodeConfigurable)Place("TheArtOfWar/TrackStarMultinodeConfigurable", data, Vector2.Zero);
		Level level = new();
		level.Add(blade);
		Player player = given.TryGetValue("player", out string at) ? new(Point(at)) : null;
		if (player != null)
		{
			level.Add(player);
		}
		for (int frame = 1; frame <= int.Parse(given["frames"]); frame++)
		{
			// flagAt=3 sets the flag just before the third update, so the blade can react on that
			// frame.
			if (given.GetValueOrDefault("flagAt") == $"{frame}")
			{
				level.Session.SetFlag(blade.StartFlag);
			}
			// Read before the update so "player dies" prints once, on the frame the death happens.
			bool dead = player?.Dead == true;
			level.Update();
			Console.WriteLine($"{frame}: {blade.Position.X:0.##},{blade.Position.Y:0.##} point {blade.CurrentPoint} {blade.Sprite.CurrentAnimationID} trail {level.ParticlesBG.Emitted.Count}");
			Audio.Played.ForEach(sound => Console.WriteLine($"  {sound.Path} at {sound.Position}"));
			Audio.Played.Clear();
			if (!dead && player?.Dead == true)
			{
				Console.WriteLine("  player dies");
			}
		}
		module.Unload();
	}
}
